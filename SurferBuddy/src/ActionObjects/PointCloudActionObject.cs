/*
 * Loads a G-code file's X, Y and Z points as a height field and draws it with OpenGL. LoadFile
 * collects the points and their bounds, keeps the triangulator's triangles whose corners all match
 * loaded points, and fits an RBFInterpolation to paint a hue-coded height bitmap. On the first
 * draw, PrepareDrawObjectForGLBuffer can subdivide the triangles, fills vertex, normal, index,
 * texture-coordinate and edge buffers, and uploads the bitmap as a float texture; DrawObject then
 * renders the triangles textured and lit. LoadFile must run before the first draw, because buffers
 * and texture are built once from listMesh and textureBitmap and are rebuilt only after Dispose
 * clears hasBuf.
 */
using OpenTK;
using OpenTK.Graphics.OpenGL;
using SurferBuddy.PreviewControls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace SurferBuddy.ActionObjects
{
    /// <summary>
    /// Holds the loaded points, triangles, bitmap and GL handles of one point-cloud object; the
    /// bounds, offsets, rotations, scales, hasBuf and normal it uses are inherited from
    /// ActionObject.
    /// </summary>
    class PointCloudActionObject : ActionObject
    {
        /// <summary>
        /// Set when a read line starts with M30; LoadFile does not clear it before reading.
        /// </summary>
        private bool IsM30Code;
        /// <summary>
        /// Seven GL buffer names: 0 positions, 1 normals, 2 triangle indices, 3 texture
        /// coordinates, 5 edge positions, 6 edge indices.
        /// </summary>
        public int[] buf;
        /// <summary>
        /// GL texture name for textureBitmap, created during the buffer build and deleted in
        /// Dispose.
        /// </summary>
        private int texture;
        /// <summary>
        /// Index array from the last buffer build; its length is the draw count used by DrawObject.
        /// </summary>
        protected int[] indices;
        /// <summary>
        /// Subdivision level the current buffers were built for; 1 means no subdivision, and each
        /// step above 1 splits every triangle into four.
        /// </summary>
        private int EdgeLevel = 1;
        private int EdgeLength = 0;
        /// <summary>
        /// Hue-coded height map with one pixel per whole unit of the X and Y range; pixel (0,0) is
        /// sampled at (XMin, YMin).
        /// </summary>
        public Bitmap textureBitmap = null;
        public bool[] HeadsUsed = new bool[15];

        /// <summary>
        /// Triangles kept by LoadFile, each with all three corners on loaded points.
        /// </summary>
        public List<Mesh> listMesh = new List<Mesh>();

        /// <summary>
        /// Loaded points in file order; IsValidateMesh searches it to match triangle corners and
        /// restore their Z.
        /// </summary>
        private List<Vector3> ListVectors = new List<Vector3>();

        public int LayerCounter = 0;

        public PointCloudActionObject()
            : base()
        {
            Type = OBJECT_TYPE.POINTCLOUD;
        }

        /// <summary>
        /// Clears the data and deletes the seven buffers and the texture, but only if they were
        /// built; clearing hasBuf lets the next draw rebuild them.
        /// </summary>
        public override void Dispose()
        {
            listMesh.Clear();
            ListVectors.Clear();
            if (hasBuf)
            {
                GL.DeleteBuffers(7, buf);
                GL.DeleteTexture(texture);
            }
            hasBuf = false;
            GC.Collect();
        }

        /// <summary>
        /// Returns false if reading, triangulating, fitting or painting throws, and true otherwise.
        /// The lists are cleared first, so after a failure they hold whatever was added before the
        /// exception.
        /// </summary>
        public override bool LoadFile(string szpath)
        {
            try
            {
                StreamReader sr = new StreamReader(szpath, Encoding.ASCII);
                listMesh.Clear();
                ListVectors.Clear();
                int counter = 0;
                string line = "";
                List<Point3D> points = new List<Point3D>();
                while ((line = sr.ReadLine()) != null)
                {
                    // Each line is parsed on its own; only lines with all of X, Y and Z become
                    // points, and the rest are skipped.
                    GCodeShort gc = new GCodeShort(line);
                    // M30 is checked on the raw text, independent of the parse result.
                    if (line.StartsWith("M30"))
                    {
                        IsM30Code = true;
                    }
                    gc.parse(PARSE_MODE.GCODE);
                    if (gc.hasX && gc.hasY && gc.hasZ)
                    {
                        Vector3 vec = new Vector3()
                        {
                            X = (gc.hasX) ? gc.x : 0,
                            Y = (gc.hasX) ? gc.y : 0,
                            Z = (gc.hasX) ? gc.z : 0
                        };
                        ListVectors.Add(vec);
                        points.Add(new Point3D(vec.X, vec.Y, vec.Z));

                        // Bounds are widened from their current values, so the box spans every
                        // loaded point.
                        XMin = (XMin < vec.X) ? XMin : vec.X;
                        XMax = (XMax > vec.X) ? XMax : vec.X;
                        YMin = (YMin < vec.Y) ? YMin : vec.Y;
                        YMax = (YMax > vec.Y) ? YMax : vec.Y;
                        ZMin = (ZMin < vec.Z) ? ZMin : vec.Z;
                        ZMax = (ZMax > vec.Z) ? ZMax : vec.Z;
                    }
                }
                sr.Close();
                LayerCounter = counter;
                DelaunayTriangulator dt = new DelaunayTriangulator();
                // The triangulator is given the bounding box before the points are triangulated.
                dt.GenerateBorder(XMin, YMin, XMax, YMax);
                var triangles = dt.BowyerWatson(points);
                listMesh.Clear();
                foreach (var t in triangles)
                {
                    Mesh tri = new Mesh();
                    // Vertices come back as doubles and are narrowed to float; IsValidateMesh
                    // matches them against the loaded points by exact equality.
                    tri.p0 = new Vector3((float)t.Vertices[0].X, (float)t.Vertices[0].Y, (float)t.Vertices[0].Z);
                    tri.p1 = new Vector3((float)t.Vertices[1].X, (float)t.Vertices[1].Y, (float)t.Vertices[1].Z);
                    tri.p2 = new Vector3((float)t.Vertices[2].X, (float)t.Vertices[2].Y, (float)t.Vertices[2].Z);
                    tri.normal = this.normal(tri.p0, tri.p1, tri.p2);
                    this.getMinAngleTriangle(tri);
                    // Triangles with any corner that does not match a loaded point are dropped.
                    if (IsValidateMesh(tri)==true)
                    {
                        listMesh.Add(tri);
                    }
                }
                // The RBF system uses every point, so fitting solves an n by n matrix for n points
                // and each GetZ call sums n terms; a 100 by 100 bitmap over 500 points costs
                // 5,000,000 kernel evaluations.
                RBFInterpolation rbf = new RBFInterpolation(points.Count, points);
                rbf.calculate();
                // Sizes truncate toward zero, so an X range of 99.6 gives 99 columns. A range
                // below 1 gives a zero size, the Bitmap constructor throws, and LoadFile returns
                // false.
                var xsize = (int)(XMax - XMin);
                var ysize = (int)(YMax - YMin);
                if (textureBitmap != null)
                {
                    textureBitmap.Dispose();
                }
                textureBitmap = new Bitmap(xsize, ysize);
                for (int y = 0; y < ysize; y++)
                {
                    for (int x = 0; x < xsize; x++)
                    {
                        // Each pixel samples the fitted surface at one-unit steps from (XMin,
                        // YMin).
                        var z =rbf.GetZ(XMin + x, YMin + y);
                        // Maps height to hue: ZMin gives 240 (blue) and ZMax gives 0 (red). A
                        // midway height gives 120, which HsvToRgb turns into (0, 255, 0). Fitted
                        // values outside the Z range give hues below 0 or above 240, and HsvToRgb
                        // wraps them.
                        z = (1.0 - ((z - ZMin) / (ZMax - ZMin))) * 240;
                        RBFInterpolation.HsvToRgb(z, 1.0, 1.0, out int r, out int g, out int b);
                        textureBitmap.SetPixel(x, y, Color.FromArgb(r, g, b));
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
        /// Returns the smallest interior angle, in degrees, of the triangle's XY projection. Side x
        /// is p0-p1, y is p1-p2 and z is p2-p0; the law of cosines gives c at p1 and b at p0, and a
        /// is the remainder to 180. Example: p0 (0,0), p1 (1,0), p2 (1,1) give x=1, y=1, z=√2, so
        /// c=90, b=45, a=45, and the result is 45.
        /// </summary>
        public float getMinAngleTriangle(Mesh obj)
        {
            float a, b, c;
            float x = (float)Math.Sqrt((obj.p0.X - obj.p1.X) * (obj.p0.X - obj.p1.X) + (obj.p0.Y - obj.p1.Y) * (obj.p0.Y - obj.p1.Y));
            float y = (float)Math.Sqrt((obj.p1.X - obj.p2.X) * (obj.p1.X - obj.p2.X) + (obj.p1.Y - obj.p2.Y) * (obj.p1.Y - obj.p2.Y));
            float z = (float)Math.Sqrt((obj.p2.X - obj.p0.X) * (obj.p2.X - obj.p0.X) + (obj.p2.Y - obj.p0.Y) * (obj.p2.Y - obj.p0.Y));
            c = (float)(Math.Acos((x * x + y * y - z * z) / (2 * x * y)) * 180 / Math.PI);
            b = (float)(Math.Acos((x * x + z * z - y * y) / (2 * x * z)) * 180 / Math.PI);
            a = 180 - b - c;

            float ret = (a > b) ? b : a;
            ret = (ret < c) ? ret : c;
            return ret;
        }

        /// <summary>
        /// Returns true only when each corner's X and Y exactly equal those of some loaded point.
        /// On a match, the corner's Z is overwritten with that point's Z; when points share X and
        /// Y, the first one in file order wins. The scan stops as soon as all three corners are
        /// matched.
        /// </summary>
        public bool IsValidateMesh(Mesh mesh)
        {
            bool[] success = new bool[3]{ false, false, false };
            foreach (var vec in ListVectors)
            {
                if (success[0]==false && vec.X==mesh.p0.X && vec.Y==mesh.p0.Y)
                {
                    success[0] = true;
                    mesh.p0.Z = vec.Z; 
                }
                if (success[1] == false && vec.X == mesh.p1.X && vec.Y == mesh.p1.Y)
                {
                    success[1] = true;
                    mesh.p1.Z = vec.Z;
                }
                if (success[2] == false && vec.X == mesh.p2.X && vec.Y == mesh.p2.Y)
                {
                    success[2] = true;
                    mesh.p2.Z = vec.Z;  
                }
                if (success[0] == true && success[1] == true && success[2] == true)
                {
                    break;
                }
            }

            //check if all 3 vectors found
            if (!success[0] || !success[1] || !success[2])
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// renderSettings is stored first because PrepareDrawObjectForGLBuffer reads its EdgeLevel.
        /// On the fixed-function matrix stack, vertices are scaled first, then rotated about X, Y
        /// and Z in that order, then translated; PopMatrix restores the caller's matrix.
        /// </summary>
        public override void Add3DVectorsToGL(RenderSettings renderSettings)
        {
            this.renderSettings = renderSettings;
            GL.Enable(EnableCap.CullFace);
            GL.PushMatrix();
            GL.Translate(xOffset, yOffset, zOffset);
            GL.Rotate(zRotation, Vector3.UnitZ);
            GL.Rotate(yRotation, Vector3.UnitY);
            GL.Rotate(xRotation, Vector3.UnitX);
            GL.Scale(xScale, yScale, zScale);

            PrepareDrawObjectForGLBuffer();
            DrawObject(Color.Fuchsia);
            if (renderSettings.BorderView)
            {
                DrawBoundingBox();
            }
            GL.PopMatrix();
        }

        /// <summary>
        /// Splits a triangle at its edge midpoints into three corner triangles and one middle
        /// triangle. Each keeps the input's winding, which matters because back faces are culled;
        /// the middle one, p01-p12-p20, is a half-size point reflection of the original. Example:
        /// (0,0,0), (2,0,0), (0,2,0) give midpoints (1,0,0), (1,1,0) and (0,1,0).
        /// </summary>
        public List<Mesh> SubDivideMesh(Mesh tri)
        {
            List<Mesh> meshs = new List<Mesh>();
            Vector3 p01 = new Vector3((tri.p0.X + tri.p1.X) / 2, (tri.p0.Y + tri.p1.Y) / 2, (tri.p0.Z + tri.p1.Z) / 2);
            Vector3 p12 = new Vector3((tri.p1.X + tri.p2.X) / 2, (tri.p1.Y + tri.p2.Y) / 2, (tri.p1.Z + tri.p2.Z) / 2);
            Vector3 p20 = new Vector3((tri.p2.X + tri.p0.X) / 2, (tri.p2.Y + tri.p0.Y) / 2, (tri.p2.Z + tri.p0.Z) / 2);

            Mesh m2 = new Mesh();
            m2.p0 = tri.p0;
            m2.p1 = p01;
            m2.p2 = p20;
            m2.normal = this.normal(m2.p0, m2.p1, m2.p2);
            meshs.Add(m2);
            m2 = new Mesh();
            m2.p0 = p01;
            m2.p1 = tri.p1;
            m2.p2 = p12;
            m2.normal = this.normal(m2.p0, m2.p1, m2.p2);
            meshs.Add(m2);
            m2 = new Mesh();
            m2.p0 = p20;
            m2.p1 = p12;
            m2.p2 = tri.p2;
            m2.normal = this.normal(m2.p0, m2.p1, m2.p2);
            meshs.Add(m2);
            m2 = new Mesh();
            m2.p0 = p01;
            m2.p1 = p12;
            m2.p2 = p20;
            m2.normal = this.normal(m2.p0, m2.p1, m2.p2);
            meshs.Add(m2);
            return meshs;
        }

        /// <summary>
        /// Applies EdgeLevel minus 1 rounds of four-way splitting, so level 3 turns each triangle
        /// into 16. At level 1 or below it returns listMesh itself, not a copy; otherwise it builds
        /// new lists and leaves listMesh untouched.
        /// </summary>
        public List<Mesh> SubDivideMesh()
        {
            List<Mesh> list = listMesh;
            for (int levelCount = 2; levelCount <= EdgeLevel; levelCount++)
            {
                List<Mesh> meshs = new List<Mesh>();
                foreach (Mesh mesh in list)
                {
                    meshs.AddRange(SubDivideMesh(mesh));
                }
                list = meshs;
            }
            return list;
        }

        /// <summary>
        /// Builds the GL buffers and texture once. While hasBuf is true it returns at once, so a
        /// new renderSettings.EdgeLevel takes effect only after Dispose clears hasBuf. Requires
        /// renderSettings to be set and textureBitmap to be loaded.
        /// </summary>
        public void PrepareDrawObjectForGLBuffer()
        {
            if (hasBuf)
            {
                return;
            }
            List<Mesh> list = null;
            if (renderSettings.EdgeLevel != EdgeLevel)
            {
                EdgeLevel = renderSettings.EdgeLevel;
                list = SubDivideMesh();
            }
            else
            {
                list = listMesh;
            }


            int LIST_COUNT = list.Count;
            // Each triangle gets its own three vertices (nine floats), so the indices are simply
            // 0, 1, 2 and so on, and no vertex is shared between triangles.
            var Points = new float[(LIST_COUNT * 3) * 3];
            if (indices != null)
            {
                indices = null;
            }
            indices = new int[LIST_COUNT * 3];
            var facet = new float[(LIST_COUNT * 3) * 3];
            float[] tex = new float[LIST_COUNT * 3 * 2];

            // Edge data for each triangle is three line segments of two vertices each, 18 floats.
            // This local shadows the field and is copied into it after upload.
            var EdgeLength = (LIST_COUNT * 3) * 6;
            var EdgePoints = new float[EdgeLength];
            var EdgeIndices = new int[EdgeLength*2];
            var counter = 0;
            var counter2 = 0;

            // Old buffers are freed before new names are generated, so a rebuild does not leave
            // the previous buffers allocated.
            if (buf != null)
            {
                GL.DeleteBuffers(7, buf);
                buf = null;
            }

            if (!hasBuf || buf == null)
            {
                buf = new int[7];
                GL.GenBuffers(7, buf);
                        var countx = 0;
                        var count = 0;
                        var xsize = XMax - XMin;
                        var ysize = YMax - YMin;
                        var countt = 0;

                for (var i = 0; i < list.Count; i++)
                {
                    Points[counter] = list[i].p0.X;
                    Points[counter + 1] = list[i].p0.Y;
                    Points[counter + 2] = list[i].p0.Z;

                    Points[counter + 3] = list[i].p1.X;
                    Points[counter + 4] = list[i].p1.Y;
                    Points[counter + 5] = list[i].p1.Z;

                    Points[counter + 6] = list[i].p2.X;
                    Points[counter + 7] = list[i].p2.Y;
                    Points[counter + 8] = list[i].p2.Z;


                    // Texture coordinates normalise X and Y to 0..1 over the bounding box: with
                    // XMin 10 and XMax 30, X 15 gives 0.25. Bitmap row 0 is sampled at YMin and
                    // uploaded first, so t = 0 lands on it.
                    tex[countx] = (list[i].p0.X - XMin) / xsize;
                    tex[countx+1] = (list[i].p0.Y - YMin) / ysize;

                    tex[countx + 2] = (list[i].p1.X - XMin) / xsize;
                    tex[countx + 3] = (list[i].p1.Y - YMin) / ysize;

                    tex[countx + 4] = (list[i].p2.X - XMin) / xsize;
                    tex[countx + 5] = (list[i].p2.Y - YMin) / ysize;

                    // The face normal is repeated for all three vertices, which gives flat shading
                    // per triangle.
                    facet[counter] = list[i].normal.X;
                    facet[counter + 1] = list[i].normal.Y;
                    facet[counter + 2] = list[i].normal.Z;

                    facet[counter + 3] = list[i].normal.X;
                    facet[counter + 4] = list[i].normal.Y;
                    facet[counter + 5] = list[i].normal.Z;

                    facet[counter + 6] = list[i].normal.X;
                    facet[counter + 7] = list[i].normal.Y;
                    facet[counter + 8] = list[i].normal.Z;
                        

                    indices[i * 3] = (i * 3);
                    indices[i * 3 + 1] = (i * 3 + 1);
                    indices[i * 3 + 2] = (i * 3 + 2);

                    // Two consecutive edge indices are written per segment, just before that
                    // segment's two vertices.
                    EdgeIndices[countt++] = (count++);
                    EdgeIndices[countt++] = (count++);

                    EdgePoints[counter2] = list[i].p0.X; 
                    EdgePoints[counter2 + 1] = list[i].p0.Y;
                    EdgePoints[counter2 + 2] = list[i].p0.Z;
                    EdgePoints[counter2 + 3] = list[i].p1.X; 
                    EdgePoints[counter2 + 4] = list[i].p1.Y;
                    EdgePoints[counter2 + 5] = list[i].p1.Z;
                    EdgeIndices[countt++] = (count++);
                    EdgeIndices[countt++] = (count++);
                    EdgePoints[counter2 + 6] = list[i].p1.X; 
                    EdgePoints[counter2 + 7] = list[i].p1.Y;
                    EdgePoints[counter2 + 8] = list[i].p1.Z;
                    EdgePoints[counter2 + 9] = list[i].p2.X; 
                    EdgePoints[counter2 + 10] = list[i].p2.Y;
                    EdgePoints[counter2 + 11] = list[i].p2.Z;
                    EdgeIndices[countt++] = (count++);
                    EdgeIndices[countt++] = (count++);
                    EdgePoints[counter2 + 12] = list[i].p2.X; 
                    EdgePoints[counter2 + 13] = list[i].p2.Y;
                    EdgePoints[counter2 + 14] = list[i].p2.Z;
                    EdgePoints[counter2 + 15] = list[i].p0.X; 
                    EdgePoints[counter2 + 16] = list[i].p0.Y;
                    EdgePoints[counter2 + 17] = list[i].p0.Z;
                    counter2 += 18;
                    counter += 9;
                    countx += 6;
                }

                GL.BindBuffer(BufferTarget.ArrayBuffer, buf[0]);
                GL.BufferData(BufferTarget.ArrayBuffer, (IntPtr)(Points.Length * sizeof(float)), Points, BufferUsageHint.StaticDraw);
                GL.BindBuffer(BufferTarget.ArrayBuffer, 0);

                GL.BindBuffer(BufferTarget.ArrayBuffer, buf[1]);
                GL.BufferData(BufferTarget.ArrayBuffer, (IntPtr)(facet.Length * sizeof(float)), facet, BufferUsageHint.StaticDraw);
                GL.BindBuffer(BufferTarget.ArrayBuffer, 0);

                GL.BindBuffer(BufferTarget.ElementArrayBuffer, buf[2]);
                GL.BufferData(BufferTarget.ElementArrayBuffer, (IntPtr)(indices.Length * sizeof(int)), indices, BufferUsageHint.StaticDraw);
                GL.BindBuffer(BufferTarget.ElementArrayBuffer, 0);

                GL.BindBuffer(BufferTarget.ArrayBuffer, buf[3]);
                GL.BufferData(BufferTarget.ArrayBuffer, (IntPtr)(tex.Length*sizeof(float)), tex, BufferUsageHint.StaticDraw);
                // A stride of 8 means two packed floats; DrawObject sets this pointer again with
                // stride 0, which describes the same layout.
                GL.TexCoordPointer(2, TexCoordPointerType.Float, 8, IntPtr.Zero);
                GL.EnableClientState(ArrayCap.TextureCoordArray);
                GL.BindBuffer(BufferTarget.ArrayBuffer, 0);

                //prepare texture
                var imgdata = LoadTexture(textureBitmap);
                // Storage is one mip level of 32-bit float RGBA with a fixed size; the pixels are
                // then uploaded as float RGBA in bitmap row order.
                GL.CreateTextures(TextureTarget.Texture2D,1, out texture);
                GL.TextureStorage2D(texture, 1, SizedInternalFormat.Rgba32f, textureBitmap.Width, textureBitmap.Height);
                GL.BindTexture(TextureTarget.Texture2D, texture);
                GL.TextureSubImage2D(
                    texture, 0,
                    0, 0, textureBitmap.Width, textureBitmap.Height,
                    OpenTK.Graphics.OpenGL.PixelFormat.Rgba, PixelType.Float, imgdata);

                //prepare for edges
                GL.BindBuffer(BufferTarget.ArrayBuffer, buf[5]);
                GL.BufferData(BufferTarget.ArrayBuffer, (IntPtr)(EdgePoints.Length * sizeof(float)), EdgePoints, BufferUsageHint.StaticDraw);
                GL.BindBuffer(BufferTarget.ElementArrayBuffer, buf[6]);
                GL.BufferData(BufferTarget.ElementArrayBuffer, (IntPtr)(EdgeIndices.Length* sizeof(int)), EdgeIndices, BufferUsageHint.StaticDraw);
                
                this.EdgeLength = EdgeLength;
                hasBuf = true;
            }
        }

        /// <summary>
        /// Converts the bitmap to RGBA floats in 0..1, rows top to bottom, with alpha fixed at 1.
        /// The bits are locked as 24-bit RGB, which GDI+ stores as blue, green, red per pixel, so
        /// p[2] is read as red.
        /// </summary>
        private unsafe float[] LoadTexture(Bitmap bmp)
        {
            int width = bmp.Width;
            int height = bmp.Height;
            float[] pixels = new float[width * height * 4];
            int count = 0;
            BitmapData bmpd = null;
            try
            {
                bmpd = bmp.LockBits(new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                byte* p = (byte*)(void*)bmpd.Scan0;
                // Rows are padded to a multiple of four bytes, and this offset skips the padding.
                // Width 5 uses 15 bytes in a 16-byte stride, so 1 byte is skipped per row.
                int nOffset = bmpd.Stride - bmpd.Width * 3;
                for (int y = 0; y < bmpd.Height; ++y)
                {
                    for (int x = 0; x < bmpd.Width; ++x)
                    {
                        pixels[count++] = (p[2]) / 255.0f;
                        pixels[count++] = (p[1]) / 255.0f;
                        pixels[count++] = (p[0]) / 255.0f;
                        pixels[count++] = 1.0f;
                        p += 3;
                    }
                    p += nOffset;
                }
            }
            finally { bmp.UnlockBits(bmpd); }
            return pixels;
        }

        /// <summary>
        /// Draws the triangles from the buffers built by PrepareDrawObjectForGLBuffer, textured
        /// with the height map and lit. Each pointer call reads the buffer bound at that moment, so
        /// each bind must come just before its pointer call. Normalize keeps normals at unit length
        /// after the object's scaling.
        /// </summary>
        public void DrawObject(Color color)
        {
            GL.Enable(EnableCap.LineSmooth);
            GL.Enable(EnableCap.Normalize);
            GL.Enable(EnableCap.Lighting);
            GL.Enable(EnableCap.Texture2D);
            GL.BindTexture(TextureTarget.Texture2D, texture);

            GL.EnableClientState(ArrayCap.VertexArray);
            GL.EnableClientState(ArrayCap.NormalArray);
            GL.EnableClientState(ArrayCap.TextureCoordArray);
            GL.BindBuffer(BufferTarget.ArrayBuffer, buf[0]);
            GL.VertexPointer(3, VertexPointerType.Float, 0, 0);
            GL.BindBuffer(BufferTarget.ArrayBuffer, buf[1]);
            GL.NormalPointer(NormalPointerType.Float, 0, 0);
            GL.BindBuffer(BufferTarget.ArrayBuffer, buf[3]);
            GL.TexCoordPointer(2, TexCoordPointerType.Float, 0, IntPtr.Zero);
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, buf[2]);
            // The count is the number of indices, 3 per triangle, taken from the last buffer
            // build.
            GL.DrawElements(BeginMode.Triangles, indices.Length, DrawElementsType.UnsignedInt, 0);

            // Turns off the texture, normal rescaling and client arrays used by this draw, then
            // resets the array buffer binding.
            GL.Disable(EnableCap.Texture2D);
            GL.Disable(EnableCap.Normalize);
            GL.DisableClientState(ArrayCap.NormalArray);
            GL.DisableClientState(ArrayCap.TextureCoordArray);
            GL.DisableClientState(ArrayCap.VertexArray);

            GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
        }
    }

    /// <summary>
    /// Fits z as a weighted sum of φ(distance to point i) over the first level points, with φ(r) =
    /// r² ln r, the thin-plate spline kernel, and φ(0) = 1. calculate must run before GetZ, because
    /// GetZ reads W.
    /// </summary>
    class RBFInterpolation
    {
        public List<Point3D> vecs;
        /// <summary>
        /// Weights as an n by 1 column, one per point, filled by calculate.
        /// </summary>
        public double[][] W;
        public int level = 3;

        /// <summary>
        /// level is the number of leading points used; LoadFile passes the full point count.
        /// </summary>
        public RBFInterpolation(int level, List<Point3D> vecs)
        {
            this.vecs = vecs;
            this.level = level;
        }

        /// <summary>
        /// Kernel for two XY positions. Points 2 apart give 4 × ln 2 ≈ 2.77, points 0.5 apart give
        /// 0.25 × ln 0.5 ≈ -0.17, and coincident points give 1.
        /// </summary>
        private double getElementA(double x1, double y1, double x2, double y2)
        {
            
            double r = Math.Sqrt((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2));
            if (r == 0)
            {
                return 1;
            }
            double rs = r * r * Math.Log(r);
            return rs;
        }

        /// <summary>
        /// Builds the symmetric n by n kernel matrix A and the column of Z values, then sets W =
        /// A⁻¹ z, so GetZ at any fitted point returns that point's Z. Points sharing X and Y give
        /// equal rows and make A singular; MatrixDecompose can then throw, or the weights can be
        /// huge or not finite.
        /// </summary>
        public void calculate()
        {
            var levels = level;
            double[][] m = RBFInterpolation.MatrixCreate(levels, levels);
            for (int i = 0; i < level; i++)
            {
                for (int j = 0; j < level; j++)
                {
                    double val = getElementA(vecs[i].X, vecs[i].Y, vecs[j].X, vecs[j].Y);
                    m[i][j] = val;
                }
            }

            double[][] C;
            C = RBFInterpolation.MatrixCreate(levels, 1);
            for (int i = 0; i < level; i++)
            {
                C[i][0] = vecs[i].Z;
            }
            double[][] inverse = RBFInterpolation.MatrixInverse(m);
            W = RBFInterpolation.MatrixProduct(inverse, C);
            for (int i = 0; i < level; i++)
            {
               var z = this.GetZ(vecs[i].X, vecs[i].Y);
               var v= vecs[i].Z;
            }
        }

        /// <summary>
        /// Evaluates the weighted kernel sum at (x, y). Because row i of A times W equals z_i, this
        /// reproduces each fitted point's Z.
        /// </summary>
        public double GetZ(double x, double y)
        {
            double z = 0;
            var v = W.Length;
            for (int i = 0; i < v; i++)
            {
                double val = getElementA(x, y, vecs[i].X, vecs[i].Y);
                z += W[i][0] * val;
            }
            return z;
        }
    

        /// <summary>
        /// Jagged matrix of zeros. The rows are separate arrays, so MatrixDecompose can swap rows
        /// by swapping references.
        /// </summary>
        private static double[][] MatrixCreate(int rows, int cols)
        {
            double[][] result = new double[rows][];
            for (int i = 0; i < rows; ++i)
                result[i] = new double[cols];
            return result;
        }
        private static double[][] MatrixIdentity(int n)
        {
            // return an n x n Identity matrix
            double[][] result = MatrixCreate(n, n);
            for (int i = 0; i < n; ++i)
                result[i][i] = 1.0;

            return result;
        }
        /// <summary>
        /// Standard triple loop: an n by n matrix times an n by 1 column gives an n by 1 column.
        /// Throws when A's column count differs from B's row count, and assumes both matrices have
        /// at least one row.
        /// </summary>
        private static double[][] MatrixProduct(double[][] matrixA, double[][] matrixB)
        {
            int aRows = matrixA.Length; int aCols = matrixA[0].Length;
            int bRows = matrixB.Length; int bCols = matrixB[0].Length;
            if (aCols != bRows)
                throw new Exception("Non-conformable matrices in MatrixProduct");

            double[][] result = MatrixCreate(aRows, bCols);

            for (int i = 0; i < aRows; ++i) // each row of A
                for (int j = 0; j < bCols; ++j) // each col of B
                    for (int k = 0; k < aCols; ++k)
                        result[i][j] += matrixA[i][k] * matrixB[k][j];

            return result;
        }
        /// <summary>
        /// Decomposes once, then solves for each column i of the inverse using the unit vector e_i
        /// permuted by perm. The LU factors hold the row-swapped matrix, so the right-hand side
        /// needs the same swaps. result starts as a copy only for its shape, and every entry is
        /// overwritten.
        /// </summary>
        private static double[][] MatrixInverse(double[][] matrix)
        {
            int n = matrix.Length;
            double[][] result = MatrixDuplicate(matrix);

            int[] perm;
            int toggle;
            double[][] lum = MatrixDecompose(matrix, out perm, out toggle);
            if (lum == null)
                throw new Exception("Unable to compute inverse");

            double[] b = new double[n];
            for (int i = 0; i < n; ++i)
            {
                for (int j = 0; j < n; ++j)
                {
                    if (i == perm[j])
                        b[j] = 1.0;
                    else
                        b[j] = 0.0;
                }

                double[] x = HelperSolve(lum, b);

                for (int j = 0; j < n; ++j)
                    result[j][i] = x[j];
            }
            return result;
        }
        /// <summary>
        /// Copies element by element, so MatrixDecompose can work on the copy without changing its
        /// input.
        /// </summary>
        private static double[][] MatrixDuplicate(double[][] matrix)
        {
            // assumes matrix is not null
            double[][] result = MatrixCreate(matrix.Length, matrix[0].Length);
            for (int i = 0; i < matrix.Length; ++i) // copy
                for (int j = 0; j < matrix[i].Length; ++j)
                    result[i][j] = matrix[i][j];
            return result;
        }
        /// <summary>
        /// Solves LU x = b from the combined matrix: forward substitution with L, whose unit
        /// diagonal is implicit, then back substitution with U. For n = 1, only the division by the
        /// single entry happens.
        /// </summary>
        private static double[] HelperSolve(double[][] luMatrix, double[] b)
        {
            // assumes luMatrix is square
            int n = luMatrix.Length;
            double[] x = new double[n];
            b.CopyTo(x, 0);

            for (int i = 1; i < n; ++i)
            {
                double sum = x[i];
                for (int j = 0; j < i; ++j)
                    sum -= luMatrix[i][j] * x[j];
                x[i] = sum;
            }

            x[n - 1] /= luMatrix[n - 1][n - 1];
            for (int i = n - 2; i >= 0; --i)
            {
                double sum = x[i];
                for (int j = i + 1; j < n; ++j)
                    sum -= luMatrix[i][j] * x[j];
                x[i] = sum / luMatrix[i][i];
            }

            return x;
        }
        /// <summary>
        /// Doolittle-style elimination with partial pivoting. For each column, the row with the
        /// largest absolute value is swapped up; then multipliers are stored below the diagonal and
        /// U on and above it, and perm records where each row came from. Example: [[1,2],[3,4]]
        /// gives [[3,4],[1/3,2/3]], perm [1,0] and toggle -1.
        /// </summary>
        private static double[][] MatrixDecompose(double[][] matrix, out int[] perm, out int toggle)
        {
            // Crout's LU decomposition for matrix determinant and inverse
            // stores combined lower & upper in result
            // precondition: matrix is square
            int s = matrix.Length;
            int cols = matrix[0].Length; // could check
            if (s != cols)
                throw new Exception("Attempt to decompose a non-square m");
            int n = s;

            double[][] result = MatrixDuplicate(matrix);

            perm = new int[n]; // set up row permutation result
            for (int i = 0; i < n; ++i) { perm[i] = i; }

            toggle = 1; // toggle tracks row swaps.
                        // +1 -greater-than even, -1 -greater-than odd. used by MatrixDeterminant

            for (int j = 0; j < n - 1; ++j) // each column
            {
                // colMax starts from the diagonal, so another row is swapped up only if its value
                // is strictly larger.
                double colMax = Math.Abs(result[j][j]); // find largest val in col
                int p = j;
                for (int i = j + 1; i < n; ++i)
                {
                    if (Math.Abs(result[i][j]) > colMax)
                    {
                        colMax = Math.Abs(result[i][j]);
                        p = i;
                    }
                }

                // Swapping row references is cheap; perm and toggle are updated on every swap.
                if (p != j) // swap rows j, p
                {
                    double[] tmpRow = result[p];
                    result[p] = result[j];
                    result[j] = tmpRow;

                    int tmp = perm[p]; // and swap perm info
                    perm[p] = perm[j];
                    perm[j] = tmp;

                    toggle = -toggle; // row-swap toggle
                }

                if (result[j][j] == 0.0)
                {
                    // find a good value in rows j+1, j+2, ..
                    int goodRow = -1;
                    for (int row = j + 1; row < n; ++row)
                    {
                        if (result[row][j] != 0.0)
                            goodRow = row;
                    }
                    if (goodRow == -1)
                        throw new Exception("Cannot use Doolittle's method");

                    // swap rows so 0.0 no longer on diagonal
                    double[] rowPtr = result[goodRow];
                    result[goodRow] = result[j];
                    result[j] = rowPtr;

                    int tmp = perm[goodRow]; // and swap perm info
                    perm[goodRow] = perm[j];
                    perm[j] = tmp;

                    toggle = -toggle; // adjust the row-swap toggle
                }

                // compute lower & upper at once
                for (int i = j + 1; i < n; ++i)
                {
                    // Computes the multiplier l_ij, then reduces row i by l_ij times row j over
                    // the remaining columns.
                    result[i][j] /= result[j][j];
                    for (int k = j + 1; k < n; ++k)
                    {
                        result[i][k] -= result[i][j] * result[j][k];
                    }
                }

            } // main j column loop

            return result;
        }

        /// <summary>
        /// Converts a hue in degrees, with saturation and value in 0..1, to byte channels. The hue
        /// is first wrapped into [0,360), so -30 becomes 330: i = 5 and f = 0.5 give R 1, G 0, B
        /// 0.5, which become bytes (255, 0, 127) because 127.5 truncates.
        /// </summary>
        public static void HsvToRgb(double h, double S, double V, out int r, out int g, out int b)
        {
            #region
            double H = h;
            while (H < 0) { H += 360; };
            while (H >= 360) { H -= 360; };
            double R, G, B;
            if (V <= 0)
            { R = G = B = 0; }
            else if (S <= 0)
            {
                R = G = B = V;
            }
            else
            {
                // The hue is split into six 60-degree sectors i with fraction f; pv, qv and tv are
                // the low, falling and rising channel levels within a sector.
                double hf = H / 60.0;
                int i = (int)Math.Floor(hf);
                double f = hf - i;
                double pv = V * (1 - S);
                double qv = V * (1 - S * f);
                double tv = V * (1 - S * (1 - f));
                switch (i)
                {

                    // Red is the dominant color

                    case 0:
                        R = V;
                        G = tv;
                        B = pv;
                        break;

                    // Green is the dominant color

                    case 1:
                        R = qv;
                        G = V;
                        B = pv;
                        break;
                    case 2:
                        R = pv;
                        G = V;
                        B = tv;
                        break;

                    // Blue is the dominant color

                    case 3:
                        R = pv;
                        G = qv;
                        B = V;
                        break;
                    case 4:
                        R = tv;
                        G = pv;
                        B = V;
                        break;

                    // Red is the dominant color

                    case 5:
                        R = V;
                        G = pv;
                        B = qv;
                        break;

                    // Just in case we overshoot on our math by a little, we put these here. Since its a switch it won't slow us down at all to put these here.

                    case 6:
                        R = V;
                        G = tv;
                        B = pv;
                        break;
                    case -1:
                        R = V;
                        G = pv;
                        B = qv;
                        break;

                    // The color is not defined

                    default:
                        R = G = B = V; // Just pretend its black/white
                        break;
                }
            }
            // Truncating and then clamping keeps each channel in 0..255.
            r = Clamp((int)(R * 255.0));
            g = Clamp((int)(G * 255.0));
            b = Clamp((int)(B * 255.0));
            #endregion
        }
        public static int Clamp(int i)
        {
            if (i < 0) return 0;
            if (i > 255) return 255;
            return i;
        }
    }
}
