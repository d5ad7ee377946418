namespace SurferBuddy.ActionObjects
{
    /// <summary>
    /// A point of a point cloud. It is a class because Edge and DelaunayTriangulator tell points
    /// apart by reference.
    /// </summary>
    public class Point3D
    {
        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public Point3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }
}
