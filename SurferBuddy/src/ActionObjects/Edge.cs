/*
 * Undirected edge between two Point3D objects.
 */
namespace SurferBuddy.ActionObjects
{
    public class Edge
    {
        public Point3D Point1 { get; }
        public Point3D Point2 { get; }

        public Edge(Point3D point1, Point3D point2)
        {
            Point1 = point1;
            Point2 = point2;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (obj.GetType() != this.GetType()) return false;
            var edge = obj as Edge;
            // Equality compares point identity, not coordinates, and accepts either order, so A-B
            // equals B-A.
            bool isSame = ReferenceEquals(Point1, edge.Point1) && ReferenceEquals(Point2, edge.Point2);//Edges may be accessed in different order
            bool isReverse = ReferenceEquals(Point1, edge.Point2) && ReferenceEquals(Point2, edge.Point1);//So check both options
            return (isSame || isReverse);
        }

        public override int GetHashCode()
        {
            // XOR of the truncated X and Y of both points does not change when the points are
            // swapped, so reversed edges hash alike.
            return ((int)Point1.X ^ (int)Point1.Y ^ (int)Point2.X ^ (int)Point2.Y).GetHashCode();
        }
    }
}
