/*
 * Reads an STL file into a list of triangles, widens the inherited bounds with every corner and
 * then centres the model through SetOffsetCenter. The file is read as binary when its byte count
 * fits the header's triangle count, and as ASCII facets otherwise. The first draw uploads
 * positions, normals and indices to three GL buffers, guarded by hasBuf, and each draw runs under
 * the object's translate, rotate and scale. Dispose deletes the buffers and clears hasBuf, so the
 * next draw builds them again.
 */
using OpenTK;
using OpenTK.Graphics.OpenGL;
using SurferBuddy.PreviewControls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;

namespace SurferBuddy.ActionObjects
{
    /// <summary>
    /// An STL file (ASCII or binary) as a list of triangles, drawn lit from a vertex, a normal and
    /// an index buffer.
    /// </summary>
    public class StlActionObject : ActionObject
    {
        /// <summary>
        /// Triangles in file order; the GL buffers are built from this list.
        /// </summary>
        public List<Mesh> listMesh = new List<Mesh>();
        /// <summary>
        /// GL buffer names: positions, normals, then indices.
        /// </summary>
        public int[] buf = new int[3];
        /// <summary>
        /// Number of indices uploaded, passed to DrawElements as the count.
        /// </summary>
        private int elementsLength;

        public StlActionObject()
        {
            Type = OBJECT_TYPE.STL;
        }

        /// <summary>
        /// Reads the triangles and centres them on a bed of the given width and depth.
        /// </summary>
        public override bool LoadFile(string szpath, float width, float depth)
        {
            try
            {
                filePath = szpath;
                listMesh.Clear();
                byte[] data = File.ReadAllBytes(szpath);
                // A binary file is an 80-byte header, a triangle count and 50 bytes per triangle.
                if (data.Length >= 84 && 84 + 50L * BitConverter.ToUInt32(data, 80) == data.Length)
                {
                    // Each 50-byte record holds the normal, then three corners at +12, +24 and
                    // +36, then two bytes the loop skips. Two triangles make 84 + 100 = 184 bytes,
                    // read at offsets 84 and 134.
                    for (int offset = 84; offset < data.Length; offset += 50)
                    {
                        AddMesh(ReadVector(data, offset), ReadVector(data, offset + 12), ReadVector(data, offset + 24), ReadVector(data, offset + 36));
                    }
                }
                else
                {
                    List<Vector3> vertices = new List<Vector3>();
                    Vector3 facetNormal = Vector3.Zero;
                    foreach (string line in File.ReadLines(szpath))
                    {
                        string[] words = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                        // A "facet normal nx ny nz" line gives the normal in words 2 to 4 and
                        // starts a fresh corner list.
                        if (words.Length >= 5 && words[0] == "facet")
                        {
                            facetNormal = ParseVector(words, 2);
                            vertices.Clear();
                        }
                        else if (words.Length >= 4 && words[0] == "vertex")
                        {
                            vertices.Add(ParseVector(words, 1));
                        }
                        else if (words.Length >= 1 && words[0] == "endfacet" && vertices.Count == 3)
                        {
                            // A facet becomes a triangle only when exactly three vertex lines came
                            // after its facet line; other facets are dropped.
                            AddMesh(facetNormal, vertices[0], vertices[1], vertices[2]);
                        }
                    }
                }
                SetOffsetCenter(width, depth);
            }
            catch
            {
                // Any read or parse failure returns false, and triangles read before it stay in
                // listMesh.
                return false;
            }
            return listMesh.Count > 0;
        }

        private static Vector3 ReadVector(byte[] data, int offset)
        {
            return new Vector3(BitConverter.ToSingle(data, offset), BitConverter.ToSingle(data, offset + 4), BitConverter.ToSingle(data, offset + 8));
        }

        private static Vector3 ParseVector(string[] words, int first)
        {
            // Invariant culture keeps '.' as the decimal point whatever the system locale.
            return new Vector3(float.Parse(words[first], CultureInfo.InvariantCulture), float.Parse(words[first + 1], CultureInfo.InvariantCulture), float.Parse(words[first + 2], CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Keeps a triangle and widens the bounds; a zero normal in the file is worked out from
        /// the corners.
        /// </summary>
        private void AddMesh(Vector3 n, Vector3 p0, Vector3 p1, Vector3 p2)
        {
            Mesh mesh = new Mesh { p0 = p0, p1 = p1, p2 = p2 };
            mesh.normal = n.LengthSquared > 0 ? n : normal(p0, p1, p2);
            listMesh.Add(mesh);
            foreach (Vector3 p in new[] { p0, p1, p2 })
            {
                XMin = Math.Min(XMin, p.X); XMax = Math.Max(XMax, p.X);
                YMin = Math.Min(YMin, p.Y); YMax = Math.Max(YMax, p.Y);
                ZMin = Math.Min(ZMin, p.Z); ZMax = Math.Max(ZMax, p.Z);
            }
        }

        public override void Add3DVectorsToGL(RenderSettings renderSettings)
        {
            this.renderSettings = renderSettings;
            // Back faces are culled, and culling is left on after return, so triangle winding
            // decides which side shows.
            GL.Enable(EnableCap.CullFace);
            // Vertices are scaled first, then turned about X, Y and Z, then moved, because
            // fixed-function GL applies the last given transform first; PopMatrix restores the
            // caller's matrix.
            GL.PushMatrix();
            GL.Translate(xOffset, yOffset, zOffset);
            GL.Rotate(zRotation, Vector3.UnitZ);
            GL.Rotate(yRotation, Vector3.UnitY);
            GL.Rotate(xRotation, Vector3.UnitX);
            GL.Scale(xScale, yScale, zScale);

            PrepareDrawObjectForGLBuffer();
            DrawObject(Color.Orange);
            if (renderSettings.BorderView)
            {
                DrawBoundingBox();
            }
            GL.PopMatrix();
        }

        public void PrepareDrawObjectForGLBuffer()
        {
            // Buffers are built once; triangles changed after the first draw are not shown until
            // Dispose clears hasBuf.
            if (hasBuf)
            {
                return;
            }
            // Nine floats per triangle (three corners of x, y, z) and three indices.
            float[] points = new float[listMesh.Count * 9];
            float[] normals = new float[listMesh.Count * 9];
            int[] indices = new int[listMesh.Count * 3];
            int counter = 0;
            foreach (Mesh mesh in listMesh)
            {
                foreach (Vector3 p in new[] { mesh.p0, mesh.p1, mesh.p2 })
                {
                    // counter grows by 3 per corner, so counter/3 numbers the corners 0, 1, 2 and
                    // so on, and the index list is the identity. Every corner keeps its own copy
                    // of its face's normal, which gives flat shading.
                    indices[counter / 3] = counter / 3;
                    points[counter] = p.X; points[counter + 1] = p.Y; points[counter + 2] = p.Z;
                    normals[counter] = mesh.normal.X; normals[counter + 1] = mesh.normal.Y; normals[counter + 2] = mesh.normal.Z;
                    counter += 3;
                }
            }
            GL.GenBuffers(3, buf);
            GL.BindBuffer(BufferTarget.ArrayBuffer, buf[0]);
            GL.BufferData(BufferTarget.ArrayBuffer, (IntPtr)(points.Length * sizeof(float)), points, BufferUsageHint.StaticDraw);
            GL.BindBuffer(BufferTarget.ArrayBuffer, buf[1]);
            GL.BufferData(BufferTarget.ArrayBuffer, (IntPtr)(normals.Length * sizeof(float)), normals, BufferUsageHint.StaticDraw);
            GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, buf[2]);
            GL.BufferData(BufferTarget.ElementArrayBuffer, (IntPtr)(indices.Length * sizeof(int)), indices, BufferUsageHint.StaticDraw);
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, 0);
            elementsLength = indices.Length;
            hasBuf = true;
        }

        public void DrawObject(Color color)
        {
            // Normalize rescales normals after GL.Scale, which would otherwise change their length
            // and so the lighting.
            GL.Enable(EnableCap.Normalize);
            GL.Color4(color);
            SetGLMaterialColor(color, false);
            GL.EnableClientState(ArrayCap.VertexArray);
            GL.EnableClientState(ArrayCap.NormalArray);
            GL.BindBuffer(BufferTarget.ArrayBuffer, buf[0]);
            // With a buffer bound, the last argument is an offset into that buffer rather than a
            // memory pointer.
            GL.VertexPointer(3, VertexPointerType.Float, 0, 0);
            GL.BindBuffer(BufferTarget.ArrayBuffer, buf[1]);
            GL.NormalPointer(NormalPointerType.Float, 0, 0);
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, buf[2]);
            GL.DrawElements(BeginMode.Triangles, elementsLength, DrawElementsType.UnsignedInt, 0);
            GL.DisableClientState(ArrayCap.NormalArray);
            GL.DisableClientState(ArrayCap.VertexArray);
            GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, 0);
            GL.Disable(EnableCap.Normalize);
        }

        public override void Dispose()
        {
            listMesh.Clear();
            if (hasBuf)
            {
                // Buffers are deleted only if they were made; hasBuf false makes the next draw
                // rebuild them.
                GL.DeleteBuffers(3, buf);
            }
            hasBuf = false;
        }
    }
}
