/*
 * Turns a DXF drawing loaded with netDxf into flat lists of 2D line pieces and draws them with
 * OpenGL. LoadFile walks the layers and picks the non-empty blocks they reference.
 * processDxfChildInfo then sends each block entity, by its class name, to a shape method that
 * flattens it into GLLine pieces inside a Segment. The shape methods append their Segment to
 * segments and advance the shared LineCount, so each segment owns the line indices
 * idxStart..idxEnd in creation order. PrepareDrawObjectForGLBuffer packs all lines in that same
 * order into one vertex buffer and one index buffer and finds the bounds. Add3DVectorsToGL then
 * draws them through DrawObject under the object's offset, rotation and scale.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using SurferBuddy.PreviewControls;
using OpenTK;
using OpenTK.Graphics.OpenGL;


namespace SurferBuddy.ActionObjects
{
	public class DxfActionObject : ActionObject
	{
		netDxf.DxfDocument dxfDocument = null;
		/// <summary>
		/// Shapes in creation order. The GL buffer and the idxStart/idxEnd ranges both follow this
		/// order, so segments are only appended, with LineCount advanced by the same number of
		/// lines.
		/// </summary>
		public List<Segment> segments = new List<Segment>();
		bool hasbuf = false;
		/// <summary>
		/// Number of lines uploaded by the last buffer build. DrawObject draws twice this many
		/// indices, and a value of 1 or more stops PrepareDrawObjectForGLBuffer from rebuilding.
		/// </summary>
		int LinesBuffered = 0;
		/// <summary>
		/// GL buffer names: buf[0] is the vertex buffer and buf[1] the index buffer.
		/// </summary>
		public int [] buf = new int[2];

		public DxfActionObject()
		{
			Type = OBJECT_TYPE.DXF;
		}

		/// <summary>
		/// Returns false if netDxf throws or returns null. An exception from any shape method also
		/// lands in the catch, leaving filePath set and segments holding whatever was added before
		/// the failure.
		/// </summary>
		public override bool LoadFile(string szpath)
		{
			try
			{
				dxfDocument =  netDxf.DxfDocument.Load(szpath);

				if (dxfDocument == null)
					return false;

				filePath = szpath;

				foreach(netDxf.Tables.Layer item in dxfDocument.Layers)
				{
					if( dxfDocument.Layers.GetReferences(item.Name).Count == 0 )
						continue;

					foreach(netDxf.DxfObject obj in dxfDocument.Layers.GetReferences(item.Name))
					{
						// Only blocks are converted: entities that a layer references directly are
						// not turned into segments here, only those found inside a referenced
						// block.
						if (obj.GetType().Name.ToString().ToUpper() != "BLOCK")
							continue;
						netDxf.Blocks.Block bk = (netDxf.Blocks.Block)obj;
						if( bk.Entities.Count == 0 )continue;
						if( bk.Name.StartsWith("*D"))continue;

						processDxfChildInfo(obj);
					}
				}
				
			}
			catch
			{
				return false;
			}

			return true;

		}

		/// <summary>
		/// Dispatches on the runtime class name in upper case, so LwPolyline matches "LWPOLYLINE"
		/// and MText matches "MTEXT"; any other type is ignored. The result is true whatever the
		/// handler returned.
		/// </summary>
		public bool processDxfChildInfo(netDxf.DxfObject obj)
		{
			switch (obj.GetType().Name.ToUpper())
			{
				case "BLOCK":
					processDxfBlockInfo((netDxf.Blocks.Block)obj);
					break;
				case "POINT":
					processDxfPointInfo((netDxf.Entities.Point)obj);
					break;
				case "CIRCLE":
					processDxfCircleInfo((netDxf.Entities.Circle)obj);
					break;
				case "ARC":
					processDxfArcInfo((netDxf.Entities.Arc)obj, false);
					break;
				case "ELLIPSE":
					processDxfEllipseInfo((netDxf.Entities.Ellipse)obj, false);
					break;					
				case "LINE":
					processDxfLineInfo((netDxf.Entities.Line)obj);
					break;
				case "MLINE":
					processDxfMLineInfo((netDxf.Entities.MLine)obj);
					break;
				case "POLYLINE":
					processDxfPolylineInfo((netDxf.Entities.Polyline)obj);
					break;
				case "LWPOLYLINE":
					processDxfLwPolylineInfo((netDxf.Entities.LwPolyline)obj);
					break;
				case "SOLID":
					processDxfSolidInfo((netDxf.Entities.Solid)obj);
					break;
				case "HATCH":
					processDxfHatchInfo((netDxf.Entities.Hatch)obj);
					break;
				case "SPLINE":
					processDxfSplineInfo((netDxf.Entities.Spline)obj, false);
					break;
				case "TEXT":
					processDxfTextInfo((netDxf.Entities.Text)obj);
					break;
				case "MTEXT":
					processDxfMTextInfo((netDxf.Entities.MText)obj);
					break;
			}

			return true;
		}

		/// <summary>
		/// Recurses through processDxfChildInfo for each entity, so the shapes keep the block's
		/// entity order.
		/// </summary>
		public bool processDxfBlockInfo(netDxf.Blocks.Block obj)
		{
			foreach (netDxf.DxfObject child in obj.Entities)
			{
				// check the child type.
				processDxfChildInfo(child);
			}

			return true;
		}

		/// <summary>
		/// Every non-positive weight gives 0.1, and every positive weight gives 0.1 / 100 * 2 =
		/// 0.002; beyond its sign, the weight does not change the result.
		/// </summary>
		public float ConvLineWidth(netDxf.Lineweight we)
		{
			float width = 0.1f;
			float tmp = (int)we;
			if (tmp <= 0)
				return width;

			width /= 100;
			return width * 2;
		}

		/// <summary>
		/// Marks a point with a plus sign made of two lines, each 2 units long and centred on the
		/// point. Position (5,5) gives (4,5)-(6,5) and (5,4)-(5,6).
		/// </summary>
		public bool processDxfPointInfo(netDxf.Entities.Point obj)
		{
			Segment s = new Segment();
			s.Type = SHAPE_TYPE.POINT;
			s.color = obj.Color.ToColor();
			s.lineWidth = ConvLineWidth(obj.Lineweight);
			s.IsFill = false;
			s.lines.Add(new GLLine(new PointF((float)obj.Position.X - 1, (float)obj.Position.Y), new PointF((float)obj.Position.X + 1, (float)obj.Position.Y)));
			s.lines.Add(new GLLine(new PointF((float)obj.Position.X, (float)obj.Position.Y - 1), new PointF((float)obj.Position.X, (float)obj.Position.Y + 1)));
			// Claims the next free line indices: with LineCount at 10 and these 2 lines, idxStart
			// is 10, idxEnd is 11 and LineCount becomes 12. The other shape methods repeat this;
			// an empty line list gives idxEnd = idxStart - 1.
			s.idxStart = LineCount;
			LineCount += s.lines.Count;
			s.idxEnd = LineCount - 1;

			segments.Add(s);
			return true;
		}

		public bool processDxfArcInfo(netDxf.Entities.Arc obj, bool Fill = false)
		{
			Segment s = new Segment();
			s.Type = SHAPE_TYPE.ARC;
			s.color = obj.Color.ToColor();
			s.lineWidth = ConvLineWidth(obj.Lineweight);
			s.IsFill = Fill;

			GraphicsPath p = new GraphicsPath();

			float angleDif = 0.0f;
			// The sweep runs from the start angle up to the end angle. 30 to 120 gives 90, while
			// 350 to 10 wraps to 360 - 340 = 20, and equal angles give a full 360.
			if (obj.StartAngle < obj.EndAngle)
				angleDif = (float)(obj.EndAngle - obj.StartAngle);
			else
				angleDif = 360.0f - (float)(obj.StartAngle - obj.EndAngle);

			// GDI+ takes the arc's bounding square, so its top-left corner is the centre minus the
			// radius on both axes.
			p.AddArc((float)(obj.Center.X - obj.Radius), (float)(obj.Center.Y - obj.Radius), (float)(obj.Radius * 2.0f), (float)(obj.Radius * 2.0f), (float)obj.StartAngle, angleDif);
			Matrix mx = new Matrix();
			mx.Translate(0, 0);
			// The matrix stays the identity; Flatten replaces the curve with straight pieces that
			// lie within 0.1 drawing units of the true arc.
			p.Flatten(mx, 0.1f);
			PathToSegLine(s.lines, p, 0f, false);
			s.idxStart = LineCount;
			LineCount += s.lines.Count;
			s.idxEnd = LineCount - 1;

			segments.Add(s);
			return true;
		}

		public bool processDxfCircleInfo(netDxf.Entities.Circle obj)
		{
			Segment s = new Segment();
			s.Type = SHAPE_TYPE.CIRCLE;
			s.color = obj.Color.ToColor();
			s.lineWidth = ConvLineWidth(obj.Lineweight);
			s.IsFill = false;

			GraphicsPath p = new GraphicsPath();
			p.AddEllipse((float)(obj.Center.X - obj.Radius), (float)(obj.Center.Y - obj.Radius), (float)(obj.Radius * 2), (float)(obj.Radius * 2));
			Matrix mx = new Matrix();
			mx.Translate(0, 0);
			// Flatness scales with the radius, so every circle gets about the same number of
			// pieces: radius 50 allows 0.5 units of error, and radius 5 allows 0.05.
			p.Flatten(mx, (float)(obj.Radius / 100));
			PathToSegLine(s.lines, p, 0f, false);
			s.idxStart = LineCount;
			LineCount += s.lines.Count;
			s.idxEnd = LineCount - 1;

			segments.Add(s);
			return true;
		}

		public bool processDxfEllipseInfo(netDxf.Entities.Ellipse obj, bool Fill = false)
		{
			Segment s = new Segment();
			s.Type = SHAPE_TYPE.ELLIPSE;
			s.color = obj.Color.ToColor();
			s.lineWidth = ConvLineWidth(obj.Lineweight);
			s.IsFill = Fill;

			float angleDif = 0.0f;
			// As for an arc, the sweep runs from the start to the end angle, across 0 degrees
			// when the end is not above the start; equal angles give the full ellipse.
			if (obj.StartAngle < obj.EndAngle)
				angleDif = (float)(obj.EndAngle - obj.StartAngle);
			else
				angleDif = 360.0f - (float)(obj.StartAngle - obj.EndAngle);

			GraphicsPath p = new GraphicsPath();
			// MajorAxis and MinorAxis are used as full widths, so the box starts half of each away
			// from the centre.
			p.AddArc((float)obj.Center.X - (float)obj.MajorAxis / 2, (float)obj.Center.Y - (float)obj.MinorAxis / 2, (float)obj.MajorAxis, (float)obj.MinorAxis, (float)obj.StartAngle, angleDif);
			Matrix mx = new Matrix();
			// The arc is laid along the X axis, then turned about the centre to the major axis.
			mx.RotateAt((float)obj.Rotation, new PointF((float)obj.Center.X, (float)obj.Center.Y));
			p.Flatten(mx, 0.1f);
			PathToSegLine(s.lines, p, 0f, false);
			s.idxStart = LineCount;
			LineCount += s.lines.Count;
			s.idxEnd = LineCount - 1;

			segments.Add(s);

			return true;
		}

		public bool processDxfLineInfo(netDxf.Entities.Line obj)
		{
			Segment s = new Segment();
			s.Type = SHAPE_TYPE.LINE;
			s.color = obj.Color.ToColor();
			s.lineWidth = ConvLineWidth(obj.Lineweight);
			s.IsFill = false;
			s.lines.Add( new GLLine(new PointF((float)obj.StartPoint.X, (float)obj.StartPoint.Y),new PointF((float)obj.EndPoint.X, (float)obj.EndPoint.Y)));
			s.idxStart = LineCount;
			LineCount += s.lines.Count;
			s.idxEnd = LineCount - 1;

			segments.Add(s);
			return true;
		}

		public bool processDxfMLineInfo(netDxf.Entities.MLine obj)
		{
			Segment s = new Segment();
			s.Type = SHAPE_TYPE.MLINE;
			s.color = obj.Color.ToColor();
			s.lineWidth = ConvLineWidth(obj.Lineweight);
			s.IsFill = false;			
			// Only each vertex's Location is used, so the result is one polyline through the
			// vertices, closed when IsClosed is set.
			AddLinesThrough(s.lines, obj.Vertexes.Select(v => new PointF((float)v.Location.X, (float)v.Location.Y)).ToList(), obj.IsClosed);
			s.idxStart = LineCount;
			LineCount += s.lines.Count;
			s.idxEnd = LineCount - 1;
			segments.Add(s);			
			return true;
		}

		/// <summary>
		/// One line from each point to the next; when closed, also from the last point back to the first.
		/// </summary>
		private static void AddLinesThrough(List<GLLine> lines, List<PointF> points, bool closed)
		{
			// With 3 points and closed set, i runs from 1 to 3, and i % 3 wraps the last end back
			// to points[0]. A single closed point gives one zero-length line, and no points give
			// none.
			for (int i = 1; i < (closed ? points.Count + 1 : points.Count); i++)
				lines.Add(new GLLine(points[i - 1], points[i % points.Count]));
		}

		public bool processDxfPolylineInfo(netDxf.Entities.Polyline obj)
		{
			Segment s = new Segment();
			s.Type = SHAPE_TYPE.POLYLINE;
			s.color = obj.Color.ToColor();
			s.lineWidth = ConvLineWidth(obj.Lineweight);
			s.IsFill = false;
			Vector3 penPos3d = new Vector3();
			Vector3 FirstPos3d = new Vector3();
			int idx = 0;
			// The first vertex only places the pen; each later vertex adds a line from the pen and
			// moves the pen to that vertex.
			foreach (netDxf.Entities.PolylineVertex iter in obj.Vertexes)
			{
				if (0 == idx)
				{
					penPos3d = new Vector3((float)iter.Position.X, (float)iter.Position.Y, 0f);
					FirstPos3d = penPos3d;
					idx++;
					continue;
				}

				GLLine line = new GLLine(penPos3d, new Vector3((float)iter.Position.X, (float)iter.Position.Y, 0));
				penPos3d = line.p2;
				s.lines.Add(line);
				idx++;
			}

			// Closing adds one line from the last vertex back to the first.
			if( obj.IsClosed ){
				GLLine line = new GLLine(penPos3d, FirstPos3d);
				s.lines.Add(line);
				idx++;
			}

			s.idxStart = LineCount;
			LineCount += s.lines.Count;
			s.idxEnd = LineCount - 1;

			segments.Add(s);
			return true;
		}

		/// <summary>
		/// Each vertex carries a bulge for the segment that leaves it. A bulge of 0 gives a
		/// straight line; otherwise the segment is an arc whose included angle is 4 * atan(bulge),
		/// with positive values running counterclockwise.
		/// </summary>
		public bool processDxfLwPolylineInfo(netDxf.Entities.LwPolyline obj)
		{
			Segment s = new Segment();
			s.Type = SHAPE_TYPE.LWPOLYLINE;
			s.color = obj.Color.ToColor();
			s.lineWidth = ConvLineWidth(obj.Lineweight);
			s.IsFill = false;
			Vector3 penPos3d = new Vector3();
			Vector3 FirstPos3d = new Vector3();
			
			// Bulge of the previous vertex, applied when the next vertex is reached.
			float bulge = 0.0f;
			int idx = 0;
			// A closed polyline comes back to its first vertex, through the last vertex's bulge.
			foreach (netDxf.Entities.LwPolylineVertex iter in obj.IsClosed ? obj.Vertexes.Concat(obj.Vertexes.Take(1)) : obj.Vertexes)
			{
				if (0 == idx)
				{
					penPos3d = new Vector3((float)iter.Position.X, (float)iter.Position.Y, 0f);
					FirstPos3d = new Vector3((float)iter.Position.X, (float)iter.Position.Y, 0f);					
				}
				else
				{
					if (bulge != 0.0f)
					{
						System.Drawing.PointF tp = new PointF((float)iter.Position.X, (float)iter.Position.Y);
						// Worked case: pen at (0,0), next vertex (2,0) and bulge 1 give an angle
						// of pi, a half-chord MidArg of 1 and r = 1 / sin(pi/2) = 1.
						double angle = 4 * Math.Atan(bulge);
						double MidArg = Math.Sqrt( (penPos3d.X - tp.X) *(penPos3d.X - tp.X)  + (penPos3d.Y - tp.Y) * (penPos3d.Y - tp.Y)  ) / 2;
						double r = Math.Abs(MidArg / Math.Sin(angle / 2));						
						// x2 is how far the center lies right of the chord (seen from the start
						// vertex): positive for a clockwise (negative) bulge under a half circle,
						// negative for a counter-clockwise one.
						double x2 = -MidArg / Math.Tan(angle / 2);
						// The centre is the chord midpoint moved x2 along the chord's right-hand
						// normal (dy, -dx) / chord. In the example, x2 = -1 / tan(pi/2) is about
						// 0, so the centre is (1,0).
						double CenterX = ( tp.X + penPos3d.X) / 2 + x2 * (tp.Y - penPos3d.Y) / (2 * MidArg);
						double CenterY = ( tp.Y + penPos3d.Y) / 2 - x2 * (tp.X - penPos3d.X) / (2 * MidArg);
						// Atan only gives -90..90 degrees, so below, start gains 180 when the
						// start point lies left of the centre; in the example atan(0) = 0 becomes
						// 180. A start straight above or below the centre divides by zero, which
						// gives an infinity and a start of +90 or -90.
						double po = Math.Atan((penPos3d.Y - CenterY) / (float)(penPos3d.X - CenterX));
						
						
						
						float start = (float)(po * 180 / Math.PI);						
						float sweep = (float)(angle * 180 / Math.PI);
						if( penPos3d.X < CenterX )
							start += 180;

						GraphicsPath CirclePath = new GraphicsPath();
						Matrix CircleMatrix = new Matrix();
						// The sweep keeps the bulge's sign, so a negative bulge runs clockwise. In
						// the example the arc runs from 180 through 270 (the point (1,-1)) to 360
						// and ends at (2,0).
						CirclePath.AddArc((float)(CenterX - r), (float)(CenterY - r), (float)(r*2), (float)(r*2), start, sweep);
						// Bulge arcs are flattened finer, at 0.01, than the other arcs.
						CirclePath.Flatten(CircleMatrix, 0.01f);
						PathToSegLine(s.lines, CirclePath, 0f, false);
						// The pen continues from the last flattened point rather than from the
						// vertex, so the next line joins the arc's end exactly.
						penPos3d = s.lines[s.lines.Count - 1].p2;						
					}
					else
					{
						GLLine line = new GLLine(penPos3d, new Vector3((float)iter.Position.X, (float)iter.Position.Y, 0));
						penPos3d = line.p2;
						s.lines.Add(line);
					}
				}

				// Stored after the vertex is handled, so it shapes the segment to the next vertex.
				// The last vertex's bulge is used only when the closing copy of the first vertex
				// follows.
				bulge = (float)iter.Bulge;
				idx++;
			}

			s.idxStart = LineCount;
			LineCount += s.lines.Count;
			s.idxEnd = LineCount - 1;

			segments.Add(s);
			return true;
		}

		/// <summary>
		/// GDI+ AddCurve draws a cardinal spline that passes through each point given, so the
		/// control points lie on the drawn curve.
		/// </summary>
		public bool processDxfSplineInfo(netDxf.Entities.Spline obj, bool Fill = false)
		{
			Segment s = new Segment();
			s.Type = SHAPE_TYPE.SPLINE;
			s.color = obj.Color.ToColor();
			s.lineWidth = ConvLineWidth(obj.Lineweight);
			s.IsFill = Fill;
		
			PointF[] aipt = new PointF[obj.ControlPoints.Count];
			int i = 0;
			foreach (netDxf.Entities.SplineVertex iter in obj.ControlPoints)
			{
				aipt[i].X = (float)iter.Position.X;
				aipt[i].Y = (float)iter.Position.Y;
				i++;
			}

			GraphicsPath p = new GraphicsPath();
			p.AddCurve(aipt);

			Matrix m2 = new Matrix();
			m2.Translate(0.0f, 0.0f);
			p.Flatten(m2, 0.1f);			
			// Only this shape hands its closed flag to PathToSegLine; the other shapes pass false.
			PathToSegLine(s.lines, p, 0f, obj.IsClosed);			
			s.idxStart = LineCount;
			LineCount += s.lines.Count;
			s.idxEnd = LineCount - 1;

			segments.Add(s);
			return true;
		}

		public bool processDxfSolidInfo(netDxf.Entities.Solid obj)
		{
			Segment s = new Segment();
			s.Type = SHAPE_TYPE.TEXT;
			s.color = obj.Color.ToColor();
			s.lineWidth = ConvLineWidth(obj.Lineweight);
			s.IsFill = true;
			// DXF solids list their corners in a Z order, so the outline goes 1, 2, 4, 3 and back
			// to 1. Corners (0,0), (1,0), (0,1), (1,1) trace the edge of the unit square.
			s.lines.Add( new GLLine(new PointF((float)obj.FirstVertex.X, (float)obj.FirstVertex.Y), new PointF((float)obj.SecondVertex.X, (float)obj.SecondVertex.Y)));
			s.lines.Add( new GLLine(new PointF((float)obj.SecondVertex.X, (float)obj.SecondVertex.Y), new PointF((float)obj.FourthVertex.X, (float)obj.FourthVertex.Y)) );
			s.lines.Add( new GLLine(new PointF((float)obj.FourthVertex.X, (float)obj.FourthVertex.Y), new PointF((float)obj.ThirdVertex.X, (float)obj.ThirdVertex.Y)));
			s.lines.Add( new GLLine(new PointF((float)obj.ThirdVertex.X, (float)obj.ThirdVertex.Y), new PointF((float)obj.FirstVertex.X, (float)obj.FirstVertex.Y)));
			s.idxStart = LineCount;
			LineCount += s.lines.Count;
			s.idxEnd = LineCount - 1;

			segments.Add(s);
			return true;
		}

		/// <summary>
		/// Line and polyline boundary edges go into this hatch's own segment. Each arc edge becomes
		/// a separate filled arc segment through processDxfArcInfo, and spline and ellipse edges
		/// add nothing.
		/// </summary>
		public bool processDxfHatchInfo(netDxf.Entities.Hatch obj)
		{
			Segment s = new Segment();
			s.Type = SHAPE_TYPE.HATCH;
			s.color = obj.Color.ToColor();
			s.lineWidth = ConvLineWidth(obj.Lineweight);
			// Only the pattern named "SOLID" sets IsFill; other patterns leave it at the Segment's
			// default.
			if (obj.Pattern.Name == "SOLID")
				s.IsFill = true;

			foreach (netDxf.Entities.HatchBoundaryPath path in obj.BoundaryPaths)
			{
				foreach (netDxf.Entities.HatchBoundaryPath.Edge iter in path.Edges)
				{
					switch (iter.Type)
					{
						case netDxf.Entities.HatchBoundaryPath.EdgeType.Arc:
							netDxf.Entities.HatchBoundaryPath.Arc arc = (netDxf.Entities.HatchBoundaryPath.Arc)iter;
							// The arc's segment is added and takes its line indices now, before
							// this hatch's segment, so the arc's range comes first and still
							// matches the buffer order.
							processDxfArcInfo(new netDxf.Entities.Arc(arc.Center, arc.Radius, arc.StartAngle, arc.EndAngle), true);
							break;
						case netDxf.Entities.HatchBoundaryPath.EdgeType.Line:
							netDxf.Entities.Line line = (netDxf.Entities.Line)iter.ConvertTo();
							s.lines.Add(new GLLine(new PointF((float)line.StartPoint.X, (float)line.StartPoint.Y), new PointF((float)line.EndPoint.X, (float)line.EndPoint.Y)));
							break;
						case netDxf.Entities.HatchBoundaryPath.EdgeType.Polyline:
							netDxf.Entities.Polyline poly = (netDxf.Entities.Polyline)iter.ConvertTo();
							AddLinesThrough(s.lines, poly.Vertexes.Select(v => new PointF((float)v.Position.X, (float)v.Position.Y)).ToList(), poly.IsClosed);
							break;
						case netDxf.Entities.HatchBoundaryPath.EdgeType.Spline:
							break;
						case netDxf.Entities.HatchBoundaryPath.EdgeType.Ellipse:
							break;
					}
				}
			}

			// The range is claimed only here, after every arc edge has advanced LineCount. A hatch
			// with no line or polyline edges adds no segment of its own.
			if (s.lines.Count > 0)
			{
				s.idxStart = LineCount;
				LineCount += s.lines.Count;
				s.idxEnd = LineCount - 1;
				segments.Add(s);
			}
			return true;
		}


		/// <summary>
		/// Outlines text with GDI+: the string is laid out as a path at the origin and anchored by
		/// its bounds according to the alignment. It is then moved to Position with Factor and Y
		/// flipped, rotated, and each figure is traced with straight lines.
		/// </summary>
		public bool processDxfTextInfo(netDxf.Entities.Text obj)
		{
			Segment s = new Segment();
			s.Type = SHAPE_TYPE.TEXT;
			s.color = obj.Color.ToColor();
			s.lineWidth = ConvLineWidth(obj.Lineweight);
			s.IsFill = true;
			Vector3 penPos3d = new Vector3();
			Vector3 FirstPos3d = new Vector3();

			FontStyle style = FontStyle.Regular;
			// Styles other than Regular, Bold and Italic stay Regular.
			switch (obj.Style.FontStyle)
			{
				case netDxf.Tables.FontStyle.Regular:
					style = FontStyle.Regular;
					break;
				case netDxf.Tables.FontStyle.Bold:
					style = FontStyle.Bold;
					break;
				case netDxf.Tables.FontStyle.Italic:
					style = FontStyle.Italic;
					break;
			}
			
			FontFamily fam = null;
			// FontFamily throws when the name is not an installed family; Calibri is used in that
			// case.
			try
			{
				fam = new FontFamily(obj.Style.FontFamilyName);
			}
			catch
			{
				fam = new FontFamily("Calibri");
			}

			string szData = obj.Value;
			// Empty text returns false before any segment or line index is made, and the caller
			// ignores the result.
			if( szData.Length == 0 )
				return false;

			bool breakflag = false;
			// A lone "-", "_", "." or "~" gets "#" appended. The path and its bounds then hold
			// both glyphs, but breakflag stops tracing after the first closed figure.
			if( szData == "-" || szData == "_" || szData == "." || szData == "~")
			{
				szData += "#";
				breakflag = true;
			}

			GraphicsPath TextPath = new GraphicsPath();
			StringFormat sf = new StringFormat();
			// Horizontal alignment is set relative to the layout point (0,0); an alignment not
			// listed keeps the default, Near.
			switch (obj.Alignment)
			{
				case netDxf.Entities.TextAlignment.TopLeft:
				case netDxf.Entities.TextAlignment.MiddleLeft:
				case netDxf.Entities.TextAlignment.BottomLeft:
					sf.Alignment = StringAlignment.Near;
					break;
				case netDxf.Entities.TextAlignment.TopCenter:
				case netDxf.Entities.TextAlignment.MiddleCenter:
				case netDxf.Entities.TextAlignment.BottomCenter:
					sf.Alignment = StringAlignment.Center;
					break;
				case netDxf.Entities.TextAlignment.TopRight:
				case netDxf.Entities.TextAlignment.MiddleRight:
				case netDxf.Entities.TextAlignment.BottomRight:
					sf.Alignment = StringAlignment.Far;
					break;
			}
			PointF center = new PointF();
			float size = (float)obj.Height;
			// Height becomes the em size in path units; the style enum is passed as an int.
			TextPath.AddString  ( szData, fam, (int)style, size, new PointF(0, 0), sf);
			PointF[] linepos = TextPath.PathPoints;
			var realBounds = TextPath.GetBounds();

			// The anchor is the point of the path's bounding box that the alignment names. GDI+ Y
			// grows downward, so Bottom uses Y + Height; unlisted alignments keep the anchor at
			// (0,0).
			switch (obj.Alignment)
			{
				case netDxf.Entities.TextAlignment.TopLeft:
					center.X = realBounds.X;
					center.Y = realBounds.Y;
					break;
				case netDxf.Entities.TextAlignment.TopCenter:
					center.X = realBounds.X + realBounds.Width / 2;
					center.Y = realBounds.Y;
					break;
				case netDxf.Entities.TextAlignment.TopRight:
					center.X = realBounds.X + realBounds.Width;
					center.Y = realBounds.Y;
					break;
				case netDxf.Entities.TextAlignment.MiddleLeft:
					center.X = realBounds.X;
					center.Y = realBounds.Height / 2 + realBounds.Y;
					break;
				case netDxf.Entities.TextAlignment.MiddleCenter:
					center.X = realBounds.X + realBounds.Width / 2;
					center.Y = realBounds.Height / 2 + realBounds.Y;
					break;
				case netDxf.Entities.TextAlignment.MiddleRight:
					center.X = realBounds.X + realBounds.Width;
					center.Y = realBounds.Height / 2 + realBounds.Y;
					break;
				case netDxf.Entities.TextAlignment.BottomLeft:
					center.X = realBounds.X;
					center.Y = realBounds.Height + realBounds.Y;
					break;
				case netDxf.Entities.TextAlignment.BottomCenter:
					center.X = realBounds.X + realBounds.Width / 2;
					center.Y = realBounds.Height + realBounds.Y;
					break;
				case netDxf.Entities.TextAlignment.BottomRight:
					center.X = realBounds.X + realBounds.Width;
					center.Y = realBounds.Height + realBounds.Y;
					break;
			}


			float Factor = (float)(25.4 / 17.5);
			// Each point is shifted so the anchor lands on Position, scaled by Factor, and has its
			// Y negated so GDI+'s downward Y points upward. Anchor (10,20), point (12,25) and
			// Position (100,100) give X = 100 + 2 * Factor and Y = 100 - 5 * Factor, below the
			// anchor as in the path.
			for (int idx = 0; idx < linepos.Length; idx++)
			{
				linepos[idx].X = (float)((linepos[idx].X - center.X) * Factor + obj.Position.X);
				linepos[idx].Y = (float)((-linepos[idx].Y + center.Y) * Factor + obj.Position.Y);
			}

			float XPos = (float)(obj.Position.X);
			float YPos = (float)(obj.Position.Y);

			Matrix matrix = new Matrix();
			// The rotation is in degrees about Position, applied after the move; a zero rotation
			// keeps the identity matrix.
			if( obj.Rotation != 0 )
				matrix.RotateAt((float)obj.Rotation, new PointF(XPos, YPos), MatrixOrder.Append);

			matrix.TransformPoints(linepos);
			int idx2 = 0;
			// PathTypes is read in step with the points, since TransformPoints keeps their count
			// and order.
			foreach (PointF iter in linepos)
			{
				// Type 0 starts a figure: the pen moves there without drawing a line, and the
				// point is kept for closing.
				if (0 == TextPath.PathTypes[idx2])
				{
					penPos3d = new Vector3(iter.X, iter.Y, 0f);
					FirstPos3d = new Vector3(iter.X, iter.Y, 0f);
				}
				else
				{
					// Every later point, Bezier control points included, is joined to the pen by a
					// straight line.
					GLLine line = new GLLine(penPos3d, new Vector3(iter.X, iter.Y, 0));
					penPos3d = line.p2;
					s.lines.Add(line);
					// 129 and 131 are a line point and a Bezier point carrying the CloseSubpath
					// flag 0x80, and 161 and 163 are the same with PathMarker 0x20 as well. On
					// these, a line back to the figure's first point closes it.
					if (TextPath.PathTypes[idx2] == 161 || TextPath.PathTypes[idx2] == 129 || TextPath.PathTypes[idx2] == 163 || TextPath.PathTypes[idx2] == 131)
					{
						line = new GLLine(penPos3d, FirstPos3d);
						s.lines.Add(line);						
						if (breakflag)
							break;
					}
				}
				idx2++;
			}

			s.idxStart = LineCount;
			LineCount += s.lines.Count;
			s.idxEnd = LineCount - 1;

			segments.Add(s);
			return true;
		}

		/// <summary>
		/// Outlines text the same way as processDxfTextInfo, using AttachmentPoint for the anchor
		/// and the value after RichTextStripper.StripRichTextFormat.
		/// </summary>
		public bool processDxfMTextInfo(netDxf.Entities.MText obj)
		{
			Segment s = new Segment();
			s.Type = SHAPE_TYPE.MTEXT;
			s.color = obj.Color.ToColor();
			s.lineWidth = ConvLineWidth(obj.Lineweight);
			s.IsFill = true;
			Vector3 penPos3d = new Vector3();
			Vector3 FirstPos3d = new Vector3();

			string szData = RichTextStripper.StripRichTextFormat(obj.Value);
			bool breakflag = false;
			if (szData == "-" || szData == "_" || szData == "." || szData == "~")
			{
				breakflag = true;
				szData += "#";
			}

			FontStyle style = FontStyle.Regular;			
			switch (obj.Style.FontStyle)
			{				
				case netDxf.Tables.FontStyle.Regular:
					style = FontStyle.Regular;
					break;
				case netDxf.Tables.FontStyle.Bold:
					style = FontStyle.Bold;
					break;
				case netDxf.Tables.FontStyle.Italic:
					style = FontStyle.Italic;
					break;
			}
			
			FontFamily fam = null;
			try
			{
				fam = new FontFamily(obj.Style.FontFamilyName);
			}
			catch
			{
				fam = new FontFamily("Calibri");
			}

			// Here the empty check comes after the single-character test and the font lookup, and
			// it tests the stripped text.
			if (szData.Length == 0)
				return false;

			GraphicsPath TextPath = new GraphicsPath();
			StringFormat sf = new StringFormat();
			switch (obj.AttachmentPoint)
			{
				case netDxf.Entities.MTextAttachmentPoint.BottomLeft:
				case netDxf.Entities.MTextAttachmentPoint.MiddleLeft:
				case netDxf.Entities.MTextAttachmentPoint.TopLeft:
					sf.Alignment = StringAlignment.Near;
					break;
				case netDxf.Entities.MTextAttachmentPoint.BottomCenter:
				case netDxf.Entities.MTextAttachmentPoint.MiddleCenter:
				case netDxf.Entities.MTextAttachmentPoint.TopCenter:
					sf.Alignment = StringAlignment.Center;
					break; 
				case netDxf.Entities.MTextAttachmentPoint.BottomRight:
				case netDxf.Entities.MTextAttachmentPoint.MiddleRight:
				case netDxf.Entities.MTextAttachmentPoint.TopRight:
					sf.Alignment = StringAlignment.Far;
					break;				
			}
			PointF center = new PointF();
			float size = (float)obj.Height;
			TextPath.AddString ( szData, fam, (int)style, size, new PointF(0, 0), sf);
			PointF[] linepos = TextPath.PathPoints;

			var realBounds = TextPath.GetBounds();

			switch (obj.AttachmentPoint)
			{
				case netDxf.Entities.MTextAttachmentPoint.TopLeft:
					center.X = realBounds.X;
					center.Y = realBounds.Y;
					break;
				case netDxf.Entities.MTextAttachmentPoint.TopCenter:
					center.X = realBounds.X + realBounds.Width / 2;
					center.Y = realBounds.Y;
					break;
				case netDxf.Entities.MTextAttachmentPoint.TopRight:
					center.X = realBounds.X + realBounds.Width;
					center.Y = realBounds.Y;
					break;
				case netDxf.Entities.MTextAttachmentPoint.MiddleLeft:
					center.X = realBounds.X;
					center.Y = realBounds.Height / 2 + realBounds.Y;
					break;
				case netDxf.Entities.MTextAttachmentPoint.MiddleCenter:
					center.X = realBounds.X + realBounds.Width / 2;
					center.Y = realBounds.Height / 2 + realBounds.Y;
					break;
				case netDxf.Entities.MTextAttachmentPoint.MiddleRight:
					center.X = realBounds.X + realBounds.Width;
					center.Y = realBounds.Height / 2 + realBounds.Y;
					break;
				case netDxf.Entities.MTextAttachmentPoint.BottomLeft:
					center.X = realBounds.X;
					center.Y = realBounds.Height + realBounds.Y;
					break;
				case netDxf.Entities.MTextAttachmentPoint.BottomCenter:
					center.X = realBounds.X + realBounds.Width / 2;
					center.Y = realBounds.Height + realBounds.Y;
					break;
				case netDxf.Entities.MTextAttachmentPoint.BottomRight:
					center.X = realBounds.X + realBounds.Width;
					center.Y = realBounds.Height + realBounds.Y;
					break;
			}

			
			float Factor = (float)(25.4 / 17.5);
			for (int idx = 0; idx < linepos.Length; idx++)
			{
				linepos[idx].X = (float)((linepos[idx].X - center.X) * Factor + obj.Position.X);
				linepos[idx].Y = (float)((-linepos[idx].Y + center.Y) * Factor + obj.Position.Y);
			}		

			float XPos = (float)(obj.Position.X);
			float YPos = (float)(obj.Position.Y);

			Matrix matrix = new Matrix();
			if (obj.Rotation != 0)
				matrix.RotateAt((float)obj.Rotation, new PointF(XPos, YPos), MatrixOrder.Append);
			matrix.TransformPoints(linepos);

			int idx2 = 0;
			foreach (PointF iter in linepos)
			{
				if (0 == TextPath.PathTypes[idx2])
				{
					penPos3d = new Vector3(iter.X, iter.Y, 0f);
					FirstPos3d = new Vector3(iter.X, iter.Y, 0f);
				}
				else
				{
					GLLine line = new GLLine(penPos3d, new Vector3(iter.X, iter.Y, 0f));
					penPos3d = line.p2;
					s.lines.Add(line);
					if (TextPath.PathTypes[idx2] == 161 || TextPath.PathTypes[idx2] == 129 || TextPath.PathTypes[idx2] == 163 || TextPath.PathTypes[idx2] == 131)
					{
						line = new GLLine(penPos3d, FirstPos3d);
						s.lines.Add(line);						
						if (breakflag)
							break;
					}
				}
				idx2++;
			}

			s.idxStart = LineCount;
			LineCount += s.lines.Count;
			s.idxEnd = LineCount - 1;
			segments.Add(s);
			return true;
		}

		/// <summary>
		/// OpenGL multiplies these onto the current matrix, so vertices are scaled first, then
		/// rotated about X, Y and Z in that order, then translated by the offsets.
		/// </summary>
		public override void Add3DVectorsToGL(RenderSettings renderSettings)
		{
			GL.Enable(EnableCap.CullFace);
			GL.PushMatrix();						
			GL.Translate(xOffset, yOffset, zOffset);		
			GL.Rotate(zRotation, Vector3.UnitZ);
			GL.Rotate(yRotation, Vector3.UnitY);
			GL.Rotate(xRotation, Vector3.UnitX);
			GL.Scale(xScale, yScale, zScale);						
			// Builds the buffers when none are held yet; later draws reuse them.
			PrepareDrawObjectForGLBuffer();
			// Every line is drawn in fuchsia, so the per-segment colours play no part here.
			DrawObject(Color.Fuchsia);
			if (renderSettings.BorderView)
				DrawBoundingBox();
			GL.PopMatrix();			
		}

		/// <summary>
		/// Clears the geometry and frees both GL buffers if they are held, then forces a full
		/// garbage collection and waits for finalizers.
		/// </summary>
		public override void Dispose()
		{
			segments.Clear();
			if( hasBuf )
				GL.DeleteBuffers(2, buf);
			hasBuf = false;
			GC.Collect();
			GC.WaitForPendingFinalizers();
		}

		/// <summary>
		/// Computes only the bounding box over both ends of every line. With no lines, the minimums
		/// stay at float.MaxValue and the maximums at float.MinValue.
		/// </summary>
		public void PrepareDrawObjectForGdiplus()
		{
			XMin = YMin = ZMin = float.MaxValue;
			XMax = YMax = ZMax = float.MinValue;			

			foreach (var seg in segments)
			{
				foreach (var line in seg.lines)
				{
					XMin = XMin < line.p1.X ? XMin : line.p1.X;
					XMax = XMax > line.p1.X ? XMax : line.p1.X;
					YMin = YMin < line.p1.Y ? YMin : line.p1.Y;
					YMax = YMax > line.p1.Y ? YMax : line.p1.Y;
					ZMin = ZMin < line.p1.Z ? ZMin : line.p1.Z;
					ZMax = ZMax > line.p1.Z ? ZMax : line.p1.Z;
					XMin = XMin < line.p2.X ? XMin : line.p2.X;
					XMax = XMax > line.p2.X ? XMax : line.p2.X;
					YMin = YMin < line.p2.Y ? YMin : line.p2.Y;
					YMax = YMax > line.p2.Y ? YMax : line.p2.Y;
					ZMin = ZMin < line.p2.Z ? ZMin : line.p2.Z;
					ZMax = ZMax > line.p2.Z ? ZMax : line.p2.Z;
				}
			}
		}

		/// <summary>
		/// Packs every line into one vertex buffer and one index buffer and computes the bounds
		/// along the way. Once a buffer is held and LinesBuffered is 1 or more, calls return at
		/// once, so lines added later are not uploaded.
		/// </summary>
		public void PrepareDrawObjectForGLBuffer()
		{
			if( hasbuf)
				return;

			// With no lines, nothing is built and hasBuf keeps its value.
			if (LineCount == 0)
				return;

			int idx = 0;

			if (hasBuf == false || LinesBuffered < 1)
			{
				if (hasBuf)
					GL.DeleteBuffers(2, buf);

				// Sizes depend on LineCount equalling the number of lines in segments: 3 lines
				// need 2 * 3 * 3 = 18 floats (72 bytes) and 6 indices (24 bytes). More lines than
				// LineCount throw IndexOutOfRangeException.
				int totalValues = 2 * 3 * LineCount;
				float[] vdata = new float[totalValues];
				int[] idata = new int[2 * LineCount];

				int idx3 = 0, idx4 = 0;
				XMin = YMin = ZMin = float.MaxValue;
				XMax = YMax = ZMax = float.MinValue;
				
				foreach (var seg in segments)
				{
					foreach (var line in seg.lines)
					{
						// Indices run 0, 1, 2 and so on, so line i uses vertices 2i and 2i+1, p1
						// first and p2 second.
						idata[idx4++] = idx3++;
						idata[idx4++] = idx3++;

						vdata[idx++] = line.p1.X;
						vdata[idx++] = line.p1.Y;
						vdata[idx++] = line.p1.Z;

						vdata[idx++] = line.p2.X;
						vdata[idx++] = line.p2.Y;
						vdata[idx++] = line.p2.Z;

						XMin = XMin < line.p1.X ? XMin : line.p1.X;
						XMax = XMax > line.p1.X ? XMax : line.p1.X;
						YMin = YMin < line.p1.Y ? YMin : line.p1.Y;
						YMax = YMax > line.p1.Y ? YMax : line.p1.Y;
						ZMin = ZMin < line.p1.Z ? ZMin : line.p1.Z;
						ZMax = ZMax > line.p1.Z ? ZMax : line.p1.Z;
						XMin = XMin < line.p2.X ? XMin : line.p2.X;
						XMax = XMax > line.p2.X ? XMax : line.p2.X;
						YMin = YMin < line.p2.Y ? YMin : line.p2.Y;
						YMax = YMax > line.p2.Y ? YMax : line.p2.Y;
						ZMin = ZMin < line.p2.Z ? ZMin : line.p2.Z;
						ZMax = ZMax > line.p2.Z ? ZMax : line.p2.Z;
					}
				}				

				// buf[0] receives the vertices and buf[1] the indices, both as static data.
				GL.GenBuffers(2, buf);
				GL.BindBuffer(BufferTarget.ArrayBuffer, buf[0]);
				GL.BufferData( BufferTarget.ArrayBuffer, (System.IntPtr)(sizeof(float) * totalValues),	vdata, BufferUsageHint.StaticDraw);
				GL.BindBuffer(BufferTarget.ElementArrayBuffer, buf[1] );
				GL.BufferData( BufferTarget.ElementArrayBuffer, (System.IntPtr)(LineCount * 2 * sizeof(int)), idata,  BufferUsageHint.StaticDraw );
				hasBuf = true;
				LinesBuffered = LineCount;
			}			
		}

		/// <summary>
		/// Draws all buffered lines as GL lines in one colour at width 1.
		/// PrepareDrawObjectForGLBuffer must have run first so that buf holds valid names.
		/// </summary>
		public void DrawObject(Color color)
		{			
			float[] colorin = new float[4] { color.R / 255.0f, color.G / 255.0f, color.B / 255.0f, 1.0f };
			
			GL.LineWidth(1.0f);
			GL.Disable( EnableCap.Lighting );
			
			GL.Color4( colorin );
			GL.EnableClientState( ArrayCap.VertexArray );
			GL.BindBuffer( BufferTarget.ArrayBuffer, buf[0]);
			// Vertex positions come from the bound buffer at offset 0, three tightly packed floats
			// each.
			GL.VertexPointer( 3, VertexPointerType.Float,0, 0 );
			GL.BindBuffer( BufferTarget.ElementArrayBuffer, buf[1] );
		    // Two indices per line, read as unsigned ints from the start of the bound index
		    // buffer.
		    GL.DrawElements( BeginMode.Lines , 2 * LinesBuffered, DrawElementsType.UnsignedInt, 0 );			
			GL.DisableClientState( ArrayCap.VertexArray );			
			GL.BindBuffer( BufferTarget.ArrayBuffer, 0);
			// Lighting is switched back on afterwards, whatever its state was before the call.
			GL.Enable( EnableCap.Lighting );			
		}
	}
}
