/*
 * Loads an SVG file through the Svg library, walks its element tree, and turns each stroked shape
 * into a Segment of GLLine pieces at a per-layer z height. All process methods share the running
 * LineCount: each segment records its own range in that total as idxStart and idxEnd, and
 * PrepareDrawObjectForGLBuffer sizes its arrays from it. Add3DVectorsToGL applies the object's
 * transform, builds the vertex and index buffers on first use, computes the bounding box while
 * doing so, and then draws every line as a GL line list. LoadFile must have filled segments before
 * the first draw, because the buffers are not rebuilt while lines are buffered.
 */
using Svg;
using Svg.Pathing;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using OpenTK.Graphics.OpenGL;
using SurferBuddy.PreviewControls;
using OpenTK;

namespace SurferBuddy.ActionObjects
{
    class SvgActionObject : ActionObject
    {
        /// <summary>
        /// Parsed document from the last LoadFile; null until a load gets past SvgDocument.Open.
        /// </summary>
        public SvgDocument m_svgDoc = null;
        /// <summary>
        /// One entry per shape, appended in document order; the GL buffers take their lines in this
        /// same order.
        /// </summary>
        public List<Segment> segments = new List<Segment>();
        /// <summary>
        /// Buffer names from GL.GenBuffers: buf[0] holds vertices, buf[1] holds line indices.
        /// </summary>
        public int[] buf = new int[2];
        private bool hasbuf = false;
        /// <summary>
        /// Number of lines in the uploaded buffers; DrawObject draws twice this many indices, and a
        /// value below 1 forces a rebuild.
        /// </summary>
        private int LinesBuffered = 0;
        /// <summary>
        /// Set when any top-level group carries a z attribute.
        /// </summary>
        private bool HasLayer = false;
        public SvgActionObject()
        {
            Type = OBJECT_TYPE.SVG;
        }

        public override void Dispose()
        {
            segments.Clear();
            if (hasBuf)
            {
                GL.DeleteBuffers(2, buf);
            }
            GC.Collect();
        }

        /// <summary>
        /// Returns false when the file is missing or anything throws while parsing or reading
        /// shapes, and true otherwise, even if no shape was found.
        /// </summary>
        public override bool LoadFile(string szpath)
        {
            try
            {
                if (File.Exists(szpath) == false)
                {
                    return false;
                }
                filePath = szpath;

                m_svgDoc = SvgDocument.Open(szpath);
                float zValue = 0;
                HasLayer = false;
                LineCount = 0;
                foreach (SvgElement child in m_svgDoc.Children)
                {
                    // Only top-level children that have children of their own are walked, so a
                    // shape placed directly under the root is not read.
                    if (child.Children.Count > 0)
                    {
                        if (child.CustomAttributes != null && child.CustomAttributes.ContainsKey("z"))
                        {
                            // A layer's height comes from its "z" attribute and is scaled by a
                            // million; a non-numeric value throws and fails the whole load.
                            zValue = float.Parse(child.CustomAttributes["z"]) * 1000000;
                            HasLayer = true;
                        }
                        else
                        {
                            // Reset so that a group without z does not inherit the height of the
                            // previous group.
                            zValue = 0;
                        }
                        processSvgChildInfo(child, zValue);
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Recurses into groups and switches with the same z and hands each other stroked element
        /// to its shape reader; element types with no case below add nothing.
        /// </summary>
        public void processSvgChildInfo(SvgElement obj, float zValue = 0.0f)
        {
            foreach (SvgElement item in obj.Children)
            {
                if (item.GetType() == typeof(SvgForeignObject) || item.GetType() == typeof(NonSvgElement))
                    continue;
                if (item.GetType() == typeof(SvgGroup) || item.GetType() == typeof(SvgSwitch))
                {
                    if (item.Children.Count > 0)
                    {
                        processSvgChildInfo(item, zValue);
                    }
                    continue;
                }
                // A stroke of "none" means no outline is drawn, so the element is skipped even if
                // it is filled; an unset stroke (null) is still read.
                if (item.Stroke != null && item.Stroke.ToString() == "none")
                {
                    continue;
                }

                // Matching is on the exact runtime type name, so a subclass of one of these types
                // falls through.
                switch (item.GetType().ToString())
                {
                    case "Svg.SvgLine":
                        processSvgLineInfo((SvgLine)item, zValue);
                        break;
                    case "Svg.SvgRectangle":
                        processSvgRectangleInfo((SvgRectangle)item, zValue);
                        break;
                    case "Svg.SvgPath":
                        processSvgPathInfo((SvgPath)item, zValue);
                        break;
                    case "Svg.SvgEllipse":
                        processSvgEllipseInfo((SvgEllipse)item, zValue);
                        break;
                    case "Svg.SvgCircle":
                        processSvgCircleInfo((SvgCircle)item, zValue);
                        break;
                    case "Svg.SvgText":
                        processSvgTextInfo((SvgText)item, zValue);
                        break;
                    case "Svg.SvgPolygon":
                        processSvgPolygonInfo((SvgPolygon)item, zValue);
                        break;
                    case "Svg.SvgPolyline":
                        processSvgPolylineInfo((SvgPolyline)item, zValue);
                        break;
                }
            }
        }

        /// <summary>
        /// Appends one path segment's points to pts by the point count GDI+ gives it: 2 is a
        /// straight line, 4 is a cubic Bézier, and 3 is fitted with a curve. Any other count adds
        /// nothing.
        /// </summary>
        public void GetPathDataToPath(List<PointF> pts, SvgPathSegment path)
        {
            GraphicsPath gpPath = new GraphicsPath();
            path.AddToPath(gpPath);

            if (gpPath.PointCount == 2)
            {
                // Only the end is added; the start is taken to be the last point already in pts.
                pts.Add(path.End);
            }
            else if (gpPath.PointCount == 4)
            {
                GraphicsPath pathApprox = new GraphicsPath();
                pathApprox.AddBezier(gpPath.PathPoints[0], gpPath.PathPoints[1], gpPath.PathPoints[2], gpPath.PathPoints[3]);
                pathApprox.Flatten();
                foreach (PointF tmpPT in pathApprox.PathPoints)
                {
                    pts.Add(tmpPT);
                }
            }
            else if (gpPath.PointCount == 3)
            {
                GraphicsPath pathApprox = new GraphicsPath();
                // AddCurve fits a cardinal spline through all three points, and Flatten turns it
                // into short straight steps.
                pathApprox.AddCurve(gpPath.PathPoints);
                pathApprox.Flatten();
                foreach (PointF tmpPT in pathApprox.PathPoints)
                {
                    pts.Add(tmpPT);
                }
            }
        }


        public void processSvgPathInfo(SvgPath item, float zValue = 0.0f)
        {
            Segment tmpSegment = new Segment();
            tmpSegment.Type = SHAPE_TYPE.PATH;
            // Svg 3.4.7 leaves SvgPathSegment.Start unset and End relative for lower-case
            // commands, so the path comes whole from the library, its curves flattened.
            GraphicsPath graphOut = item.Path(SvgRenderer.FromNull());
            graphOut.Flatten();
            List<PointF> pts = new List<PointF>();
            PointF c, s;
            c = new PointF();
            s = new PointF();

            if(item.Transforms != null)
            {
                if (item.Transforms.Count > 0)
                {
                    // Only the first entry of Transforms is applied.
                    graphOut.Transform(item.Transforms[0].Matrix);
                }
            }

            for (int i = 0; i < graphOut.PathPoints.Length; i++)
            {
                // Type 0 starts a subpath: its point becomes both the current point s and the
                // subpath start c, and no line is drawn to it.
                if (graphOut.PathTypes[i] == 0)
                {
                    s = graphOut.PathPoints[i];
                    c = s;
                }
                else
                {
                    tmpSegment.lines.Add(new GLLine(s, graphOut.PathPoints[i], zValue));
                    s = graphOut.PathPoints[i];
                    // These four values are line or Bézier point types with the GDI+ close-subpath
                    // flag (0x80), with or without the marker flag (0x20). Such a point gets an
                    // extra line back to c; for (0,0), (10,0), (10,10)+close this yields three
                    // lines, the last being (10,10) to (0,0).
                    if (graphOut.PathTypes[i] == 161 || graphOut.PathTypes[i] == 129 || graphOut.PathTypes[i] == 163 || graphOut.PathTypes[i] == 131)
                    {
                        tmpSegment.lines.Add(new GLLine(s, c, zValue));
                    }
                }
            }
            // The segment's lines occupy idxStart..idxEnd of the running total: with LineCount 5
            // and 3 new lines, idxStart is 5, LineCount becomes 8 and idxEnd is 7. An empty
            // segment gets idxEnd = idxStart - 1.
            tmpSegment.idxStart = LineCount;
            LineCount += tmpSegment.lines.Count;
            tmpSegment.idxEnd = LineCount - 1;
            segments.Add(tmpSegment);
        }

        public void processSvgLineInfo(SvgLine item, float zValue = 0.0f)
        {
            Segment tmpSegment = new Segment();
            tmpSegment.Type = SHAPE_TYPE.LINE;
            // Exactly one line from start to end, with coordinates cast to float.
            tmpSegment.lines.Add(new GLLine(new PointF((float)item.StartX, (float)item.StartY), new PointF((float)item.EndX, (float)item.EndY), zValue));
            tmpSegment.idxStart = LineCount;
            LineCount++;
            tmpSegment.idxEnd = LineCount - 1;
            segments.Add(tmpSegment);
        }
        public void processSvgRectangleInfo(SvgRectangle item, float zValue = 0.0f)
        {
            Segment tmpSegment = new Segment();
            tmpSegment.Type = SHAPE_TYPE.RECTANGLE;

            GraphicsPath rect = new GraphicsPath();
            rect.AddRectangle(new RectangleF((float)item.Location.X, (float)item.Location.Y, (float)item.Width, (float)item.Height));

            if (item.Transforms != null)
            {
                // The first transform is applied whenever the list is non-null.
                rect.Transform(item.Transforms[0].Matrix);
            }
            PathToSegLine(tmpSegment.lines, rect, zValue);



            tmpSegment.idxStart = LineCount;
            LineCount += tmpSegment.lines.Count;
            tmpSegment.idxEnd = LineCount - 1;
            segments.Add(tmpSegment);
        }
        public void processSvgEllipseInfo(SvgEllipse item, float zValue = 0.0f)
        {
            Segment tmpSegment = new Segment();
            tmpSegment.Type = SHAPE_TYPE.ELLIPSE;

            GraphicsPath ellipse = new GraphicsPath();
            // AddEllipse takes a bounding box, not a center: cx 50 with rx 10 gives left 40 and
            // width 20.
            ellipse.AddEllipse((float)item.CenterX - (float)item.RadiusX, (float)item.CenterY - (float)item.RadiusY, (float)item.RadiusX * 2, (float)item.RadiusY * 2);

            if (item.Transforms != null)
            {
                // Flatten with a matrix applies the transform and replaces the ellipse's Bézier
                // arcs with straight steps in one call.
                ellipse.Flatten(item.Transforms[0].Matrix);
            }
            else
            {
                ellipse.Flatten();
            }
            PathToSegLine(tmpSegment.lines, ellipse, zValue);
            tmpSegment.idxStart = LineCount;
            LineCount += tmpSegment.lines.Count;
            tmpSegment.idxEnd = LineCount - 1;
            segments.Add(tmpSegment);
        }
        public void processSvgCircleInfo(SvgCircle item, float zValue = 0.0f)
        {
            Segment tmpSegment = new Segment();
            tmpSegment.Type = SHAPE_TYPE.CIRCLE;

            GraphicsPath ellipse = new GraphicsPath();
            // Same bounding box as the ellipse, with one radius for both axes.
            ellipse.AddEllipse((float)item.CenterX - (float)item.Radius, (float)item.CenterY - (float)item.Radius, (float)item.Radius * 2, (float)item.Radius * 2);

            if (item.Transforms != null)
            {
                ellipse.Flatten(item.Transforms[0].Matrix);
            }
            else
            {
                ellipse.Flatten();
            }
            PathToSegLine(tmpSegment.lines, ellipse, zValue);
            tmpSegment.idxStart = LineCount;
            LineCount += tmpSegment.lines.Count;
            tmpSegment.idxEnd = LineCount - 1;
            segments.Add(tmpSegment);
        }

        /// <summary>
        /// Polygons and polylines are both tagged POLYLINE; the library builds the path, and no
        /// transform or flattening is applied here.
        /// </summary>
        public void processSvgPolygonInfo(SvgPolygon item, float zValue = 0.0f)
        {
            Segment tmpSegment = new Segment();
            tmpSegment.Type = SHAPE_TYPE.POLYLINE;
            GraphicsPath rect = item.Path(SvgRenderer.FromNull());
            PathToSegLine(tmpSegment.lines, rect, zValue);
            tmpSegment.idxStart = LineCount;
            LineCount += tmpSegment.lines.Count;
            tmpSegment.idxEnd = LineCount - 1;
            segments.Add(tmpSegment);
        }

        public void processSvgPolylineInfo(SvgPolyline item, float zValue = 0.0f)
        {
            Segment tmpSegment = new Segment();
            tmpSegment.Type = SHAPE_TYPE.POLYLINE;
            GraphicsPath rect = item.Path(SvgRenderer.FromNull());
            PathToSegLine(tmpSegment.lines, rect, zValue);
            tmpSegment.idxStart = LineCount;
            LineCount += tmpSegment.lines.Count;
            tmpSegment.idxEnd = LineCount - 1;
            segments.Add(tmpSegment);
        }

        /// <summary>
        /// The glyph outlines come from the library's path for the text and are passed on without
        /// flattening.
        /// </summary>
        public void processSvgTextInfo(SvgText item, float zValue = 0.0f)
        {
            Segment tmpSegment = new Segment();
            tmpSegment.Type = SHAPE_TYPE.TEXT;
            GraphicsPath rect = item.Path(SvgRenderer.FromNull());
            PathToSegLine(tmpSegment.lines, rect, zValue);
            tmpSegment.idxStart = LineCount;
            LineCount += tmpSegment.lines.Count;
            tmpSegment.idxEnd = LineCount - 1;
            segments.Add(tmpSegment);
        }

        /// <summary>
        /// In fixed-function GL the last call acts first on vertices, so points are scaled, then
        /// rotated about X, Y and Z in that order, then translated. PushMatrix and PopMatrix keep
        /// the caller's matrix, while face culling is left enabled.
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

            // Must run before DrawObject, which reads buf and LinesBuffered.
            PrepareDrawObjectForGLBuffer();
            DrawObject(Color.Fuchsia);
            if (renderSettings.BorderView)
            {
                DrawBoundingBox();
            }
            GL.PopMatrix();
        }
        /// <summary>
        /// Rebuilds only when no buffers exist or no lines were buffered, so segments added after a
        /// successful upload are not shown. Each line takes 6 floats and 2 indices, and the indices
        /// simply count 0..2n-1: 3 lines give 18 floats and indices 0 to 5.
        /// </summary>
        public void PrepareDrawObjectForGLBuffer()
        {
            {
                int kk = 0;
                if (hasBuf == false || LinesBuffered < 1)
                {
                    if (hasBuf == true)
                    {
                        GL.DeleteBuffers(2, buf);
                    }
                    // LineCount must equal the total number of lines in segments; any more would
                    // write past these arrays.
                    int arrSize = 3 * 2 * LineCount;
                    float[] vertices = new float[arrSize];
                    int[] indices = new int[2 * LineCount];

                    int curIdx = 0;
                    int count = 0;
                    // With no lines, the bounds stay at MaxValue and MinValue.
                    XMin = YMin = ZMin = float.MaxValue;
                    XMax = YMax = ZMax = float.MinValue;
                    foreach (Segment list in segments)
                    {
                        foreach (GLLine gl in list.lines)
                        {
                            indices[curIdx++] = count++;
                            indices[curIdx++] = count++;
                            vertices[kk++] = gl.p1.X; vertices[kk++] = gl.p1.Y; vertices[kk++] = gl.p1.Z;
                            vertices[kk++] = gl.p2.X; vertices[kk++] = gl.p2.Y; vertices[kk++] = gl.p2.Z;

                            XMin = XMin < gl.p1.X ? XMin : gl.p1.X;
                            XMax = XMax > gl.p1.X ? XMax : gl.p1.X;
                            YMin = YMin < gl.p1.Y ? YMin : gl.p1.Y;
                            YMax = YMax > gl.p1.Y ? YMax : gl.p1.Y;
                            ZMin = ZMin < gl.p1.Z ? ZMin : gl.p1.Z;
                            ZMax = ZMax > gl.p1.Z ? ZMax : gl.p1.Z;

                            XMin = XMin < gl.p2.X ? XMin : gl.p2.X;
                            XMax = XMax > gl.p2.X ? XMax : gl.p2.X;
                            YMin = YMin < gl.p2.Y ? YMin : gl.p2.Y;
                            YMax = YMax > gl.p2.Y ? YMax : gl.p2.Y;
                            ZMin = ZMin < gl.p2.Z ? ZMin : gl.p2.Z;
                            ZMax = ZMax > gl.p2.Z ? ZMax : gl.p2.Z;
                        }
                    }

                    GL.GenBuffers(2, buf);

                    GL.BindBuffer(BufferTarget.ArrayBuffer, buf[0]);
                    // The size is in bytes: 4 bytes per float times arrSize.
                    GL.BufferData(BufferTarget.ArrayBuffer, (IntPtr)(sizeof(float) * arrSize), vertices, BufferUsageHint.StaticDraw);

                    GL.BindBuffer(BufferTarget.ElementArrayBuffer, buf[1]);
                    GL.BufferData(BufferTarget.ElementArrayBuffer, (IntPtr)(LineCount * 2 * sizeof(int)), indices, BufferUsageHint.StaticDraw);
                    hasBuf = true;
                    // A LineCount of 0 leaves LinesBuffered at 0, so the buffers are rebuilt on
                    // every draw.
                    LinesBuffered = LineCount;
                }
            }
        }

        /// <summary>
        /// Draws the buffered lines in one flat color. Lighting is switched off for the draw and
        /// switched back on afterwards whatever its earlier state, and the element buffer stays
        /// bound.
        /// </summary>
        public void DrawObject(Color color)
        {
            // Channels are scaled to 0..1 with alpha fixed at 1, so fuchsia (255,0,255) becomes
            // (1,0,1,1).
            float[] beamColor = new float[4] { (float)(color.R / 255.0), (float)(color.G / 255.0), (float)(color.B / 255.0), 1 };

            GL.LineWidth(1.0f);
            GL.Disable(EnableCap.Lighting);
            GL.Color4(beamColor);
            GL.EnableClientState(ArrayCap.VertexArray);
            GL.BindBuffer(BufferTarget.ArrayBuffer, buf[0]);

            GL.VertexPointer(3, VertexPointerType.Float, 0, IntPtr.Zero);

            GL.BindBuffer(BufferTarget.ElementArrayBuffer, buf[1]);
            GL.DrawElements(BeginMode.Lines, 2 * LinesBuffered, DrawElementsType.UnsignedInt, IntPtr.Zero);
            
            GL.DisableClientState(ArrayCap.VertexArray);

            GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
            GL.Enable(EnableCap.Lighting);
        }



    }
}
