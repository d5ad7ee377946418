using System.Collections.Generic;
using System.Linq;

namespace SurferBuddy.ActionObjects
{
    /// <summary>
    /// A triangle of the triangulation, its vertices counter-clockwise in XY (so its normal
    /// points up), with the circle through them in XY.
    /// </summary>
    public class Triangle
    {
        public Point3D[] Vertices { get; }
        private readonly double centerX, centerY, radiusSquared;

        public Triangle(Point3D a, Point3D b, Point3D c)
        {
            double cross = (b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X);
            Vertices = cross >= 0 ? new[] { a, b, c } : new[] { a, c, b };
            double d = 2 * (a.X * (b.Y - c.Y) + b.X * (c.Y - a.Y) + c.X * (a.Y - b.Y));
            double aa = a.X * a.X + a.Y * a.Y, bb = b.X * b.X + b.Y * b.Y, cc = c.X * c.X + c.Y * c.Y;
            centerX = (aa * (b.Y - c.Y) + bb * (c.Y - a.Y) + cc * (a.Y - b.Y)) / d;
            centerY = (aa * (c.X - b.X) + bb * (a.X - c.X) + cc * (b.X - a.X)) / d;
            radiusSquared = (a.X - centerX) * (a.X - centerX) + (a.Y - centerY) * (a.Y - centerY);
        }

        public bool IsPointInsideCircumcircle(Point3D p)
        {
            double dx = p.X - centerX, dy = p.Y - centerY;
            return dx * dx + dy * dy < radiusSquared;
        }

        public IEnumerable<Edge> Edges()
        {
            yield return new Edge(Vertices[0], Vertices[1]);
            yield return new Edge(Vertices[1], Vertices[2]);
            yield return new Edge(Vertices[2], Vertices[0]);
        }

        public bool HasVertex(Point3D p)
        {
            return Vertices.Any(v => ReferenceEquals(v, p));
        }
    }

    /// <summary>
    /// Delaunay triangulation in XY (Bowyer-Watson): the points are added one at a time inside a
    /// border triangle that holds them all; Z rides along.
    /// </summary>
    public class DelaunayTriangulator
    {
        private Triangle border;

        /// <summary>
        /// Makes the border triangle, well outside the given rectangle.
        /// </summary>
        public void GenerateBorder(double minX, double minY, double maxX, double maxY)
        {
            double size = System.Math.Max(System.Math.Max(maxX - minX, maxY - minY), 1) * 10;
            double midX = (minX + maxX) / 2, midY = (minY + maxY) / 2;
            border = new Triangle(new Point3D(midX - 2 * size, midY - size, 0),
                new Point3D(midX + 2 * size, midY - size, 0),
                new Point3D(midX, midY + 2 * size, 0));
        }

        /// <summary>
        /// The triangles over the points, without those touching the border.
        /// </summary>
        public IEnumerable<Triangle> BowyerWatson(List<Point3D> points)
        {
            List<Triangle> triangles = new List<Triangle> { border };
            foreach (Point3D point in points)
            {
                List<Triangle> bad = triangles.Where(t => t.IsPointInsideCircumcircle(point)).ToList();
                // The hole's outline: edges of the removed triangles that no other removed
                // triangle shares.
                List<Edge> edges = bad.SelectMany(t => t.Edges()).ToList();
                List<Edge> outline = edges.Where(e => edges.Count(o => o.Equals(e)) == 1).ToList();
                triangles.RemoveAll(t => bad.Contains(t));
                foreach (Edge edge in outline)
                {
                    triangles.Add(new Triangle(edge.Point1, edge.Point2, point));
                }
            }
            return triangles.Where(t => !border.Vertices.Any(t.HasVertex)).ToList();
        }
    }
}
