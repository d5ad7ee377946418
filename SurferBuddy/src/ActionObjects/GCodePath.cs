using OpenTK;
using OpenTK.Graphics.OpenGL;
using System;
using System.Collections.Generic;

namespace SurferBuddy.ActionObjects
{
    /// <summary>
    /// The extruded track of one head: runs of connected points (one list per run, in file order),
    /// drawn as lit square strands, four quads per step between two points.
    /// </summary>
    public class GCodePath
    {
        /// <summary>
        /// Width and height of a drawn strand.
        /// </summary>
        public static float StrandWidth = 0.4f;
        public static float StrandHeight = 0.3f;

        public LinkedList<List<GCodePoint>> pointsLists = new LinkedList<List<GCodePoint>>();

        /// <summary>
        /// Buffer names: vertices, normals, indices.
        /// </summary>
        public int[] buf = new int[3];
        public bool hasBuf;
        public int elementsLength;

        /// <summary>
        /// Adds a point to the current run (the first point starts one). dist is the length
        /// printed so far.
        /// </summary>
        public void Add(Vector3 p, float e, double dist, float velocity, int layer, int lineNumber)
        {
            if (pointsLists.Count == 0)
            {
                pointsLists.AddLast(new List<GCodePoint>());
            }
            pointsLists.Last.Value.Add(new GCodePoint { p = p, e = e, d = dist, dist = (float)dist, f = velocity, layer = layer, fline = lineNumber });
        }

        /// <summary>
        /// Takes over the runs of another path, after its own; they stay separate runs.
        /// </summary>
        public void Join(GCodePath path)
        {
            foreach (List<GCodePoint> points in path.pointsLists)
            {
                pointsLists.AddLast(points);
            }
        }

        /// <summary>
        /// Drops the points and, once they were made, the buffers (needs the GL context then).
        /// </summary>
        public void Free()
        {
            pointsLists = new LinkedList<List<GCodePoint>>();
            if (hasBuf)
            {
                GL.DeleteBuffers(3, buf);
            }
            hasBuf = false;
            elementsLength = 0;
        }

        /// <summary>
        /// Builds the strands and, when upload is set, puts them into the three buffers.
        /// elementsLength is the number of indices, four per quad.
        /// </summary>
        public void UpdateVBO(bool upload)
        {
            List<float> vertices = new List<float>();
            List<float> normals = new List<float>();
            foreach (List<GCodePoint> points in pointsLists)
            {
                for (int i = 1; i < points.Count; i++)
                {
                    AddStrand(vertices, normals, points[i - 1].p, points[i].p);
                }
            }
            int[] indices = new int[vertices.Count / 3];
            for (int i = 0; i < indices.Length; i++)
            {
                indices[i] = i;
            }
            elementsLength = indices.Length;
            if (!upload)
            {
                return;
            }
            if (hasBuf)
            {
                GL.DeleteBuffers(3, buf);
            }
            GL.GenBuffers(3, buf);
            GL.BindBuffer(BufferTarget.ArrayBuffer, buf[0]);
            GL.BufferData(BufferTarget.ArrayBuffer, (IntPtr)(vertices.Count * sizeof(float)), vertices.ToArray(), BufferUsageHint.StaticDraw);
            GL.BindBuffer(BufferTarget.ArrayBuffer, buf[1]);
            GL.BufferData(BufferTarget.ArrayBuffer, (IntPtr)(normals.Count * sizeof(float)), normals.ToArray(), BufferUsageHint.StaticDraw);
            GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, buf[2]);
            GL.BufferData(BufferTarget.ElementArrayBuffer, (IntPtr)(indices.Length * sizeof(int)), indices, BufferUsageHint.StaticDraw);
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, 0);
            hasBuf = true;
        }

        /// <summary>
        /// A box from a to b: top, bottom and the two sides, each with its outward normal.
        /// </summary>
        private static void AddStrand(List<float> vertices, List<float> normals, Vector3 a, Vector3 b)
        {
            Vector3 dir = b - a;
            if (dir.LengthSquared < 1e-12f)
            {
                return;
            }
            dir.Normalize();
            Vector3 side = Vector3.Cross(dir, Vector3.UnitZ);
            if (side.LengthSquared < 1e-6f)
            {
                side = Vector3.UnitX;
            }
            side.Normalize();
            Vector3 up = Vector3.Cross(side, dir);
            Vector3 s = side * (StrandWidth / 2), u = up * (StrandHeight / 2);
            AddQuad(vertices, normals, up, a - s + u, a + s + u, b + s + u, b - s + u);
            AddQuad(vertices, normals, -up, a - s - u, a + s - u, b + s - u, b - s - u);
            AddQuad(vertices, normals, side, a + s - u, a + s + u, b + s + u, b + s - u);
            AddQuad(vertices, normals, -side, a - s - u, a - s + u, b - s + u, b - s - u);
        }

        /// <summary>
        /// Adds the four corners counter-clockwise as seen from the normal's side, so face culling
        /// keeps the outside.
        /// </summary>
        private static void AddQuad(List<float> vertices, List<float> normals, Vector3 normal, params Vector3[] corners)
        {
            if (Vector3.Dot(Vector3.Cross(corners[1] - corners[0], corners[2] - corners[1]), normal) < 0)
            {
                Array.Reverse(corners);
            }
            foreach (Vector3 corner in corners)
            {
                vertices.Add(corner.X); vertices.Add(corner.Y); vertices.Add(corner.Z);
                normals.Add(normal.X); normals.Add(normal.Y); normals.Add(normal.Z);
            }
        }
    }
}
