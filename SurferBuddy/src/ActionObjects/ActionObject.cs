/*
 * Base class for objects drawn with legacy immediate-mode OpenGL through OpenTK. It holds an
 * object type, render settings, an axis-aligned bounding box, and a per-axis offset, scale and
 * rotation. Subclasses override the virtual load and draw methods. The constructor starts the box
 * in an inverted empty state and the transform at identity. The Modify methods then change the
 * transform by increments, and SetOffsetCenter uses the box to centre the object on an area.
 * PathToSegLine turns a GDI+ GraphicsPath into GLLine segments at one Z. DrawBoundingBox marks the
 * box corners with white ticks, using SetGLMaterialColor for the colour.
 */
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using SurferBuddy.PreviewControls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace SurferBuddy.ActionObjects
{
	public class ActionObject : IDisposable
	{
		public OBJECT_TYPE Type;

		public RenderSettings renderSettings;

		public bool hasBuf;

		public int LineCount;

		public float XMin;

		public float XMax;

		public float YMin;

		public float YMax;

		public float ZMin;

		public float ZMax;

		public float xOffset;

		public float yOffset;

		public float zOffset;

		public float xScale;

		public float yScale;

		public float zScale;

		public float xRotation;

		public float yRotation;

		public float zRotation;

		public string filePath = "";

		public ActionObject()
		{
			// Min bounds start at float.MaxValue and max bounds at float.MinValue, so any real
			// point is below the one and above the other and replaces both on its first min/max
			// comparison.
			XMin = (YMin = (ZMin = float.MaxValue));
			XMax = (YMax = (ZMax = float.MinValue));
			xOffset = (yOffset = (zOffset = 0f));
			// Scale starts at 1, and offset and rotation at 0, which is the identity transform.
			xScale = (yScale = (zScale = 1f));
			xRotation = (yRotation = (zRotation = 0f));
		}

		/// <summary>
		/// Does nothing here, and both LoadFile overloads just return true, so a subclass that does
		/// not override them draws nothing and reports a successful load.
		/// </summary>
		public virtual void Add3DVectorsToGL(RenderSettings renderSettings)
		{
		}

		public virtual bool LoadFile(string szpath)
		{
			return true;
		}

		public virtual bool LoadFile(string szpath, float width, float depth)
		{
			return true;
		}

		/// <summary>
		/// Walks the path points together with PathTypes. A type of 0 starts a new figure and
		/// records its start point. Every other point adds a line from the previous point to
		/// itself, so a figure of n points yields n-1 lines. All lines are appended to the caller's
		/// list at zValue.
		/// </summary>
		public void PathToSegLine(List<GLLine> lines, GraphicsPath path, float zValue = 0f, bool IsClosed = false)
		{
			Vector3 currentPoint = default(Vector3);
			Vector3 startPoint = default(Vector3);
			int index = 0;
			foreach (PointF pathPoint in path.PathPoints)
			{
				if (path.PathTypes[index] == 0)
				{
					currentPoint = new Vector3(pathPoint.X, pathPoint.Y, zValue);
					startPoint = new Vector3(pathPoint.X, pathPoint.Y, zValue);
				}
				else
				{
					GLLine line = new GLLine(currentPoint, new Vector3(pathPoint.X, pathPoint.Y, zValue));
					currentPoint = line.p2;
					lines.Add(line);
					// For these four type codes a second line back to the figure's start point is
					// added, which closes that figure.
					if (path.PathTypes[index] == 161 || path.PathTypes[index] == 129 || path.PathTypes[index] == 163 || path.PathTypes[index] == 131)
					{
						line = new GLLine(currentPoint, startPoint);
						lines.Add(line);
					}
				}
				index++;
			}
			// IsClosed adds one line from the last point back to the start of the last figure
			// only; earlier figures get no closing line from this flag.
			if (IsClosed)
			{
				GLLine closingLine = new GLLine(currentPoint, startPoint);
				lines.Add(closingLine);
			}
		}

		/// <summary>
		/// Ambient and diffuse take the colour, and specular is a fixed half grey. With shine, the
		/// colour is also set as front emission, which stays in GL state until something resets it,
		/// as DrawBoundingBox does at its end.
		/// </summary>
		public void SetGLMaterialColor(Color DesiredColor, bool shine)
		{
			GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Ambient, new Color4(DesiredColor.R, DesiredColor.G, DesiredColor.B, DesiredColor.A));
			GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Diffuse, new Color4(DesiredColor.R, DesiredColor.G, DesiredColor.B, DesiredColor.A));
			GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Specular, new float[4] { 0.5f, 0.5f, 0.5f, 0.5f });
			if (shine)
			{
				GL.Material(MaterialFace.Front, MaterialParameter.Emission, new Color4(DesiredColor.R, DesiredColor.G, DesiredColor.B, DesiredColor.A));
			}
		}

		/// <summary>
		/// Draws no full edges: instead it draws three short lines from each of the eight box
		/// corners, running along the box edges.
		/// </summary>
		public void DrawBoundingBox()
		{
			SetGLMaterialColor(Color.White, shine: true);
			GL.LineWidth(1f);
			GL.Begin(PrimitiveType.Lines);
			float minX = XMin;
			float maxX = XMax;
			// Each axis with a nonzero extent is padded by 0.5 on both sides. A flat axis keeps
			// zero size, so its ticks have length zero.
			if (XMax != XMin)
			{
				minX -= 0.5f;
				maxX += 0.5f;
			}
			float minY = YMin;
			float maxY = YMax;
			if (YMax != YMin)
			{
				minY -= 0.5f;
				maxY += 0.5f;
			}
			float minZ = ZMin;
			float maxZ = ZMax;
			if (ZMax != ZMin)
			{
				minZ -= 0.5f;
				maxZ += 0.5f;
			}
			// Tick length is 20% of the largest padded extent, capped per axis at that axis's
			// size. Example: X 0..10, Y 0..4, Z 0..0 pad to sizes 11, 5 and 0, so tick is 2.2, the
			// X and Y ticks are 2.2 long and the Z ticks are 0.
			double tick = Math.Max(maxX - minX, maxY - minY);
			tick = Math.Max(tick, maxZ - minZ) * 0.2;
			double sizeX = maxX - minX;
			double sizeY = maxY - minY;
			double sizeZ = maxZ - minZ;
			Vector3 corner1 = default(Vector3);
			Vector3 corner1X = default(Vector3);
			// Corners 1 to 4 lie on the minZ face; their X and Y ticks point inward and their Z
			// tick points toward maxZ.
			corner1.X = maxX;
			corner1.Y = maxY;
			corner1.Z = minZ;
			corner1X.X = (float)((double)maxX - Math.Min(tick, sizeX));
			corner1X.Y = maxY;
			corner1X.Z = minZ;
			GL.Vertex3(corner1);
			GL.Vertex3(corner1X);
			Vector3 corner1Y = default(Vector3);
			corner1Y.X = maxX;
			corner1Y.Y = (float)((double)maxY - Math.Min(tick, sizeY));
			corner1Y.Z = minZ;
			GL.Vertex3(corner1);
			GL.Vertex3(corner1Y);
			Vector3 corner1Z = default(Vector3);
			corner1Z.X = maxX;
			corner1Z.Y = maxY;
			corner1Z.Z = (float)((double)minZ + Math.Min(tick, sizeZ));
			GL.Vertex3(corner1);
			GL.Vertex3(corner1Z);
			Vector3 corner2 = default(Vector3);
			Vector3 corner2X = default(Vector3);
			corner2.X = minX;
			corner2.Y = maxY;
			corner2.Z = minZ;
			corner2X.X = (float)((double)minX + Math.Min(tick, sizeX));
			corner2X.Y = maxY;
			corner2X.Z = minZ;
			GL.Vertex3(corner2);
			GL.Vertex3(corner2X);
			Vector3 corner2Y = default(Vector3);
			corner2Y.X = minX;
			corner2Y.Y = (float)((double)maxY - Math.Min(tick, sizeY));
			corner2Y.Z = minZ;
			GL.Vertex3(corner2);
			GL.Vertex3(corner2Y);
			Vector3 corner2Z = default(Vector3);
			corner2Z.X = minX;
			corner2Z.Y = maxY;
			corner2Z.Z = (float)((double)minZ + Math.Min(tick, sizeZ));
			GL.Vertex3(corner2);
			GL.Vertex3(corner2Z);
			Vector3 corner3 = default(Vector3);
			Vector3 corner3X = default(Vector3);
			corner3.X = minX;
			corner3.Y = minY;
			corner3.Z = minZ;
			corner3X.X = (float)((double)minX + Math.Min(tick, sizeX));
			corner3X.Y = minY;
			corner3X.Z = minZ;
			GL.Vertex3(corner3);
			GL.Vertex3(corner3X);
			Vector3 corner3Y = default(Vector3);
			corner3Y.X = minX;
			corner3Y.Y = (float)((double)minY + Math.Min(tick, sizeY));
			corner3Y.Z = minZ;
			GL.Vertex3(corner3);
			GL.Vertex3(corner3Y);
			Vector3 corner3Z = default(Vector3);
			corner3Z.X = minX;
			corner3Z.Y = minY;
			corner3Z.Z = (float)((double)minZ + Math.Min(tick, sizeZ));
			GL.Vertex3(corner3);
			GL.Vertex3(corner3Z);
			Vector3 corner4 = default(Vector3);
			Vector3 corner4X = default(Vector3);
			corner4.X = maxX;
			corner4.Y = minY;
			corner4.Z = minZ;
			corner4X.X = (float)((double)maxX - Math.Min(tick, sizeX));
			corner4X.Y = minY;
			corner4X.Z = minZ;
			GL.Vertex3(corner4);
			GL.Vertex3(corner4X);
			Vector3 corner4Y = default(Vector3);
			corner4Y.X = maxX;
			corner4Y.Y = (float)((double)minY + Math.Min(tick, sizeY));
			corner4Y.Z = minZ;
			GL.Vertex3(corner4);
			GL.Vertex3(corner4Y);
			Vector3 corner4Z = default(Vector3);
			corner4Z.X = maxX;
			corner4Z.Y = minY;
			corner4Z.Z = (float)((double)minZ + Math.Min(tick, sizeZ));
			GL.Vertex3(corner4);
			GL.Vertex3(corner4Z);
			Vector3 corner5 = default(Vector3);
			Vector3 corner5X = default(Vector3);
			// Corners 5 to 8 lie on the maxZ face, so their Z ticks point down toward minZ.
			corner5.X = maxX;
			corner5.Y = maxY;
			corner5.Z = maxZ;
			corner5X.X = (float)((double)maxX - Math.Min(tick, sizeX));
			corner5X.Y = maxY;
			corner5X.Z = maxZ;
			GL.Vertex3(corner5);
			GL.Vertex3(corner5X);
			Vector3 corner5Z = default(Vector3);
			corner5Z.X = maxX;
			corner5Z.Y = maxY;
			corner5Z.Z = (float)((double)maxZ - Math.Min(tick, sizeZ));
			GL.Vertex3(corner5);
			GL.Vertex3(corner5Z);
			Vector3 corner5Y = default(Vector3);
			corner5Y.X = maxX;
			corner5Y.Y = (float)((double)maxY - Math.Min(tick, sizeY));
			corner5Y.Z = maxZ;
			GL.Vertex3(corner5);
			GL.Vertex3(corner5Y);
			Vector3 corner6 = default(Vector3);
			Vector3 corner6X = default(Vector3);
			corner6.X = minX;
			corner6.Y = maxY;
			corner6.Z = maxZ;
			corner6X.X = (float)((double)minX + Math.Min(tick, sizeX));
			corner6X.Y = maxY;
			corner6X.Z = maxZ;
			GL.Vertex3(corner6);
			GL.Vertex3(corner6X);
			Vector3 corner6Y = default(Vector3);
			corner6Y.X = minX;
			corner6Y.Y = (float)((double)maxY - Math.Min(tick, sizeY));
			corner6Y.Z = maxZ;
			GL.Vertex3(corner6);
			GL.Vertex3(corner6Y);
			Vector3 corner6Z = default(Vector3);
			corner6Z.X = minX;
			corner6Z.Y = maxY;
			corner6Z.Z = (float)((double)maxZ - Math.Min(tick, sizeZ));
			GL.Vertex3(corner6);
			GL.Vertex3(corner6Z);
			Vector3 corner7 = default(Vector3);
			Vector3 corner7X = default(Vector3);
			corner7.X = minX;
			corner7.Y = minY;
			corner7.Z = maxZ;
			corner7X.X = (float)((double)minX + Math.Min(tick, sizeX));
			corner7X.Y = minY;
			corner7X.Z = maxZ;
			GL.Vertex3(corner7);
			GL.Vertex3(corner7X);
			Vector3 corner7Y = default(Vector3);
			corner7Y.X = minX;
			corner7Y.Y = (float)((double)minY + Math.Min(tick, sizeY));
			corner7Y.Z = maxZ;
			GL.Vertex3(corner7);
			GL.Vertex3(corner7Y);
			Vector3 corner7Z = default(Vector3);
			corner7Z.X = minX;
			corner7Z.Y = minY;
			corner7Z.Z = (float)((double)maxZ - Math.Min(tick, sizeZ));
			GL.Vertex3(corner7);
			GL.Vertex3(corner7Z);
			Vector3 corner8 = default(Vector3);
			Vector3 corner8X = default(Vector3);
			corner8.X = maxX;
			corner8.Y = minY;
			corner8.Z = maxZ;
			corner8X.X = (float)((double)maxX - Math.Min(tick, sizeX));
			corner8X.Y = minY;
			corner8X.Z = maxZ;
			GL.Vertex3(corner8);
			GL.Vertex3(corner8X);
			Vector3 corner8Y = default(Vector3);
			corner8Y.X = maxX;
			corner8Y.Y = (float)((double)minY + Math.Min(tick, sizeY));
			corner8Y.Z = maxZ;
			GL.Vertex3(corner8);
			GL.Vertex3(corner8Y);
			Vector3 corner8Z = default(Vector3);
			corner8Z.X = maxX;
			corner8Z.Y = minY;
			corner8Z.Z = (float)((double)maxZ - Math.Min(tick, sizeZ));
			GL.Vertex3(corner8);
			GL.Vertex3(corner8Z);
			GL.End();
			// Clears the front emission set by shine so later drawing does not glow white.
			GL.Material(MaterialFace.Front, MaterialParameter.Emission, new Color4((byte)0, (byte)0, (byte)0, (byte)1));
		}

		/// <summary>
		/// The deltas are added to the stored values; zoom adds to scale rather than multiplying
		/// it, and none of the three methods clamps its result.
		/// </summary>
		public virtual void ModifyXYZOffsetsIncrementally(float deltaX, float deltaY, float deltaZ)
		{
			xOffset += deltaX;
			yOffset += deltaY;
			zOffset += deltaZ;
		}

		public virtual void ModifyXYZRotateIncrementally(float deltaX, float deltaY, float deltaZ)
		{
			xRotation += deltaX;
			yRotation += deltaY;
			zRotation += deltaZ;
		}

		public virtual void ModifyXYZZoomIncrementally(float deltaX, float deltaY, float deltaZ)
		{
			xScale += deltaX;
			yScale += deltaY;
			zScale += deltaZ;
		}

		/// <summary>
		/// Sets the X and Y offsets so the box centre lands at the middle of a width-by-length
		/// area; the Z offset is untouched. Example: width 100, XMin 10, XMax 30 gives xOffset 50 -
		/// 20 = 30.
		/// </summary>
		public void SetOffsetCenter(float width, float length)
		{
			xOffset = width / 2f - (XMax + XMin) / 2f;
			yOffset = length / 2f - (YMax + YMin) / 2f;
		}

		/// <summary>
		/// Returns the unit normal of triangle v0, v1, v2 as the cross product of (v0 - v1) and (v1
		/// - v2), so the vertex order sets its direction. Collinear or repeated points give zero
		/// length and NaN components.
		/// </summary>
		public Vector3 normal(Vector3 v0, Vector3 v1, Vector3 v2)
		{
			Vector3 edge1 = default(Vector3);
			edge1.X = v0.X - v1.X;
			edge1.Y = v0.Y - v1.Y;
			edge1.Z = v0.Z - v1.Z;
			Vector3 edge2 = default(Vector3);
			edge2.X = v1.X - v2.X;
			edge2.Y = v1.Y - v2.Y;
			edge2.Z = v1.Z - v2.Z;
			Vector3 result = default(Vector3);
			result.X = edge1.Y * edge2.Z - edge1.Z * edge2.Y;
			result.Y = edge1.Z * edge2.X - edge1.X * edge2.Z;
			result.Z = edge1.X * edge2.Y - edge1.Y * edge2.X;
			float length = (float)Math.Sqrt(result.X * result.X + result.Y * result.Y + result.Z * result.Z);
			result.X /= length;
			result.Y /= length;
			result.Z /= length;
			return result;
		}

		public virtual void Dispose()
		{
		}
	}
}
