// Stand-in for netDxf's entities: the classes SurferBuddy's DxfActionObject dispatches on by
// class name, with only the members it reads, written from those calls.
using System.Collections.Generic;

namespace netDxf.Entities
{
    /// <summary>
    /// What every drawn entity has: its colour (by-layer already resolved) and line weight.
    /// </summary>
    public class EntityObject : DxfObject
    {
        public AciColor Color { get; internal set; } = new AciColor(7);
        public Lineweight Lineweight { get; internal set; } = Lineweight.ByLayer;
    }

    public class Point : EntityObject
    {
        public Vector3 Position { get; internal set; }
    }

    public class Line : EntityObject
    {
        public Vector3 StartPoint { get; internal set; }
        public Vector3 EndPoint { get; internal set; }
    }

    public class Circle : EntityObject
    {
        public Vector3 Center { get; internal set; }
        public double Radius { get; internal set; }
    }

    /// <summary>
    /// Angles in degrees, counter-clockwise from the X axis.
    /// </summary>
    public class Arc : EntityObject
    {
        public Vector3 Center { get; internal set; }
        public double Radius { get; internal set; }
        public double StartAngle { get; internal set; }
        public double EndAngle { get; internal set; }

        internal Arc()
        {
        }

        public Arc(Vector2 center, double radius, double startAngle, double endAngle)
        {
            Center = new Vector3(center.X, center.Y, 0);
            Radius = radius;
            StartAngle = startAngle;
            EndAngle = endAngle;
        }
    }

    /// <summary>
    /// MajorAxis and MinorAxis are full lengths; StartAngle and EndAngle in degrees from the major
    /// axis; Rotation, the major axis's angle from the X axis, in degrees.
    /// </summary>
    public class Ellipse : EntityObject
    {
        public Vector3 Center { get; internal set; }
        public double MajorAxis { get; internal set; }
        public double MinorAxis { get; internal set; }
        public double Rotation { get; internal set; }
        public double StartAngle { get; internal set; }
        public double EndAngle { get; internal set; }
    }

    public class MLineVertex
    {
        public Vector3 Location { get; internal set; }
    }

    public class MLine : EntityObject
    {
        public List<MLineVertex> Vertexes { get; } = new List<MLineVertex>();
        public bool IsClosed { get; internal set; }
    }

    public class PolylineVertex
    {
        public Vector3 Position { get; internal set; }
    }

    public class Polyline : EntityObject
    {
        public List<PolylineVertex> Vertexes { get; } = new List<PolylineVertex>();
        public bool IsClosed { get; internal set; }
    }

    /// <summary>
    /// Bulge: tangent of a quarter of the included angle of the arc from this vertex to the
    /// next; positive is counter-clockwise.
    /// </summary>
    public class LwPolylineVertex
    {
        public Vector2 Position { get; internal set; }
        public double Bulge { get; internal set; }
    }

    public class LwPolyline : EntityObject
    {
        public List<LwPolylineVertex> Vertexes { get; } = new List<LwPolylineVertex>();
        public bool IsClosed { get; internal set; }
    }

    public class SplineVertex
    {
        public Vector3 Position { get; internal set; }
    }

    public class Spline : EntityObject
    {
        public List<SplineVertex> ControlPoints { get; } = new List<SplineVertex>();
        public bool IsClosed { get; internal set; }
    }

    /// <summary>
    /// A filled triangle or quadrilateral; the vertices go 1, 2, 4, 3 round its edge.
    /// </summary>
    public class Solid : EntityObject
    {
        public Vector3 FirstVertex { get; internal set; }
        public Vector3 SecondVertex { get; internal set; }
        public Vector3 ThirdVertex { get; internal set; }
        public Vector3 FourthVertex { get; internal set; }
    }

    public class HatchPattern
    {
        public string Name { get; internal set; } = "";
    }

    /// <summary>
    /// One closed loop of a hatch: a polyline, or a chain of line, arc, ellipse and spline edges.
    /// </summary>
    public class HatchBoundaryPath
    {
        public enum EdgeType
        {
            Polyline,
            Line,
            Arc,
            Ellipse,
            Spline,
        }

        public class Edge
        {
            public EdgeType Type { get; }
            private readonly EntityObject shape;

            internal Edge(EdgeType type, EntityObject shape)
            {
                Type = type;
                this.shape = shape;
            }

            /// <summary>
            /// The edge as an entity: a Line, Polyline or Arc; null for ellipse and spline edges.
            /// </summary>
            public EntityObject ConvertTo()
            {
                return shape;
            }
        }

        public class Arc : Edge
        {
            public Vector2 Center { get; }
            public double Radius { get; }
            public double StartAngle { get; }
            public double EndAngle { get; }

            internal Arc(Vector2 center, double radius, double startAngle, double endAngle)
                : base(EdgeType.Arc, new Entities.Arc(center, radius, startAngle, endAngle))
            {
                Center = center;
                Radius = radius;
                StartAngle = startAngle;
                EndAngle = endAngle;
            }
        }

        public List<Edge> Edges { get; } = new List<Edge>();
    }

    public class Hatch : EntityObject
    {
        public HatchPattern Pattern { get; } = new HatchPattern();
        public List<HatchBoundaryPath> BoundaryPaths { get; } = new List<HatchBoundaryPath>();
    }

    public enum TextAlignment
    {
        TopLeft,
        TopCenter,
        TopRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        BottomLeft,
        BottomCenter,
        BottomRight,
    }

    public enum MTextAttachmentPoint
    {
        TopLeft = 1,
        TopCenter,
        TopRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        BottomLeft,
        BottomCenter,
        BottomRight,
    }

    /// <summary>
    /// Position is the point the alignment refers to; Rotation in degrees.
    /// </summary>
    public class Text : EntityObject
    {
        public string Value { get; internal set; } = "";
        public Tables.TextStyle Style { get; internal set; }
        public TextAlignment Alignment { get; internal set; } = TextAlignment.BottomLeft;
        public double Height { get; internal set; }
        public Vector3 Position { get; internal set; }
        public double Rotation { get; internal set; }
    }

    /// <summary>
    /// Value keeps MTEXT's formatting codes; Rotation in degrees.
    /// </summary>
    public class MText : EntityObject
    {
        public string Value { get; internal set; } = "";
        public Tables.TextStyle Style { get; internal set; }
        public MTextAttachmentPoint AttachmentPoint { get; internal set; } = MTextAttachmentPoint.TopLeft;
        public double Height { get; internal set; }
        public Vector3 Position { get; internal set; }
        public double Rotation { get; internal set; }
    }
}
