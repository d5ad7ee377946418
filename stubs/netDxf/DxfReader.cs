// Part of the netDxf stand-in: reads an ASCII DXF file (group code / value line pairs) into a
// DxfDocument: the layers and text styles of the TABLES section, and the model space entities
// of the ENTITIES section as one block on layer "0".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using netDxf.Entities;
using netDxf.Tables;

namespace netDxf
{
    internal static class DxfReader
    {
        private struct Pair
        {
            public int Code;
            public string Value;
        }

        /// <summary>
        /// Null when the file does not begin as an ASCII DXF file (a 0/SECTION pair).
        /// </summary>
        public static DxfDocument Read(string path)
        {
            List<Pair> pairs = ReadPairs(path);
            // A file that does not parse as ASCII group code and value lines gives null here,
            // whereas netDxf's own reader also loads binary DXF files.
            if (pairs == null)
                return null;

            DxfDocument doc = new DxfDocument();
            Dictionary<string, TextStyle> styles = new Dictionary<string, TextStyle>(StringComparer.OrdinalIgnoreCase);
            Layer layer0 = doc.Layers.Get("0");
            Blocks.Block modelSpace = new Blocks.Block("*Model_Space", layer0);
            doc.Layers.Blocks.Add(modelSpace);

            string section = "";
            int i = 0;
            while (i < pairs.Count)
            {
                Pair p = pairs[i];
                if (p.Code == 0 && p.Value == "SECTION" && i + 1 < pairs.Count)
                {
                    section = pairs[i + 1].Value;
                    i += 2;
                    continue;
                }
                if (p.Code != 0 || p.Value == "ENDSEC" || p.Value == "EOF")
                {
                    i++;
                    continue;
                }
                List<Pair> item = Item(pairs, ref i);
                // Only LAYER and STYLE table entries and the ENTITIES section are used here.
                // Everything else, such as the BLOCKS section, is stepped over, though netDxf
                // reads it.
                if (section == "TABLES" && p.Value == "LAYER")
                {
                    string name = Str(item, 2);
                    if (name != "")
                        doc.Layers.Add(new Layer(name, ReadColor(item) ?? new AciColor(7)));
                }
                else if (section == "TABLES" && p.Value == "STYLE")
                {
                    styles[Str(item, 2)] = ReadStyle(item);
                }
                else if (section == "ENTITIES")
                {
                    List<List<Pair>> vertexes = new List<List<Pair>>();
                    if (p.Value == "POLYLINE")
                    {
                        while (i < pairs.Count && pairs[i].Code == 0 && pairs[i].Value == "VERTEX")
                            vertexes.Add(Item(pairs, ref i));
                    }
                    EntityObject entity = ReadEntity(p.Value, item, vertexes, styles);
                    // Entities marked as paper space (67 = 1) are dropped here, while netDxf keeps
                    // them in their layouts.
                    if (entity == null || Int(item, 67) == 1)
                        continue;
                    // An entity with no colour of its own, or a by-layer one, gets its layer's
                    // colour copied in here. netDxf leaves such an entity's colour as
                    // AciColor.ByLayer.
                    entity.Color = ReadColor(item) ?? doc.Layers.Get(Str(item, 8, "0")).Color;
                    if (Has(item, 370))
                        entity.Lineweight = (Lineweight)Int(item, 370);
                    modelSpace.Entities.Add(entity);
                }
            }
            return doc;
        }

        private static List<Pair> ReadPairs(string path)
        {
            List<Pair> pairs = new List<Pair>();
            using (StreamReader reader = new StreamReader(path, Encoding.UTF8))
            {
                string codeLine;
                while ((codeLine = reader.ReadLine()) != null)
                {
                    string value = reader.ReadLine();
                    if (!int.TryParse(codeLine.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int code) || value == null)
                        return null;
                    if (code == 999)
                        continue;
                    if (pairs.Count == 0 && (code != 0 || value.Trim() != "SECTION"))
                        return null;
                    // Text values (1 and 3) keep their spaces; everything else is trimmed.
                    pairs.Add(new Pair { Code = code, Value = code == 1 || code == 3 ? value : value.Trim() });
                }
            }
            return pairs.Count > 0 ? pairs : null;
        }

        /// <summary>
        /// The pairs of the object starting at pairs[i] (its 0 pair) up to the next 0 pair.
        /// </summary>
        private static List<Pair> Item(List<Pair> pairs, ref int i)
        {
            List<Pair> item = new List<Pair>();
            i++;
            while (i < pairs.Count && pairs[i].Code != 0)
                item.Add(pairs[i++]);
            return item;
        }

        private static bool Has(List<Pair> item, int code)
        {
            return item.Any(p => p.Code == code);
        }

        private static string Str(List<Pair> item, int code, string def = "")
        {
            foreach (Pair p in item)
                if (p.Code == code)
                    return p.Value;
            return def;
        }

        private static double Num(string value)
        {
            return double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        private static double Dbl(List<Pair> item, int code, double def = 0)
        {
            string s = Str(item, code, null);
            return s == null ? def : Num(s);
        }

        private static int Int(List<Pair> item, int code, int def = 0)
        {
            return (int)Dbl(item, code, def);
        }

        private static Vector3 Vec(List<Pair> item, int code)
        {
            return new Vector3(Dbl(item, code), Dbl(item, code + 10), Dbl(item, code + 20));
        }

        /// <summary>
        /// True colour (420) first, then a colour index (62); by-layer or none gives null. By-block
        /// (0) is white, as nothing here is inside a block.
        /// </summary>
        private static AciColor ReadColor(List<Pair> item)
        {
            if (Has(item, 420))
            {
                int rgb = Int(item, 420);
                return new AciColor(System.Drawing.Color.FromArgb((rgb >> 16) & 255, (rgb >> 8) & 255, rgb & 255));
            }
            if (!Has(item, 62))
                return null;
            int index = Math.Abs(Int(item, 62));
            return index == 256 ? null : new AciColor((short)(index == 0 ? 7 : index));
        }

        /// <summary>
        /// The family is the TrueType name kept in the style's extended data (1000) or else the
        /// font file's name; bold and italic come from the extended data's flags (1071).
        /// </summary>
        private static TextStyle ReadStyle(List<Pair> item)
        {
            string family = Str(item, 1000, Path.GetFileNameWithoutExtension(Str(item, 3)));
            int flags = Int(item, 1071);
            FontStyle style = (flags & 0x2000000) != 0 ? FontStyle.Bold : (flags & 0x1000000) != 0 ? FontStyle.Italic : FontStyle.Regular;
            return new TextStyle(family == "" ? "Arial" : family, style);
        }

        private static EntityObject ReadEntity(string type, List<Pair> e, List<List<Pair>> vertexes, Dictionary<string, TextStyle> styles)
        {
            switch (type)
            {
                case "POINT":
                    return new Point { Position = Vec(e, 10) };
                case "LINE":
                    return new Line { StartPoint = Vec(e, 10), EndPoint = Vec(e, 11) };
                case "CIRCLE":
                    return new Circle { Center = Vec(e, 10), Radius = Dbl(e, 40) };
                case "ARC":
                    return new Arc { Center = Vec(e, 10), Radius = Dbl(e, 40), StartAngle = Dbl(e, 50), EndAngle = Dbl(e, 51) };
                case "ELLIPSE":
                    {
                        // 11 is the end of the major axis from the centre, 40 the minor/major ratio,
                        // 41 and 42 the start and end parameters in radians.
                        double major = 2 * Math.Sqrt(Dbl(e, 11) * Dbl(e, 11) + Dbl(e, 21) * Dbl(e, 21));
                        return new Ellipse
                        {
                            Center = Vec(e, 10),
                            MajorAxis = major,
                            MinorAxis = major * Dbl(e, 40, 1),
                            Rotation = Math.Atan2(Dbl(e, 21), Dbl(e, 11)) * 180 / Math.PI,
                            StartAngle = Dbl(e, 41) * 180 / Math.PI,
                            EndAngle = Dbl(e, 42, 2 * Math.PI) * 180 / Math.PI,
                        };
                    }
                case "SOLID":
                    return new Solid
                    {
                        FirstVertex = Vec(e, 10),
                        SecondVertex = Vec(e, 11),
                        ThirdVertex = Vec(e, 12),
                        FourthVertex = Has(e, 13) ? Vec(e, 13) : Vec(e, 12),
                    };
                case "LWPOLYLINE":
                    {
                        LwPolyline poly = new LwPolyline { IsClosed = (Int(e, 70) & 1) != 0 };
                        LwPolylineVertex v = null;
                        foreach (Pair p in e)
                        {
                            if (p.Code == 10)
                            {
                                v = new LwPolylineVertex { Position = new Vector2(Num(p.Value), 0) };
                                poly.Vertexes.Add(v);
                            }
                            else if (p.Code == 20 && v != null)
                                v.Position = new Vector2(v.Position.X, Num(p.Value));
                            else if (p.Code == 42 && v != null)
                                v.Bulge = Num(p.Value);
                        }
                        return poly;
                    }
                case "POLYLINE":
                    {
                        Polyline poly = new Polyline { IsClosed = (Int(e, 70) & 1) != 0 };
                        foreach (List<Pair> v in vertexes)
                            poly.Vertexes.Add(new PolylineVertex { Position = Vec(v, 10) });
                        return poly;
                    }
                case "SPLINE":
                    {
                        Spline spline = new Spline { IsClosed = (Int(e, 70) & 1) != 0 };
                        foreach (Vector3 v in Points(e, 10))
                            spline.ControlPoints.Add(new SplineVertex { Position = v });
                        return spline;
                    }
                case "MLINE":
                    {
                        MLine mline = new MLine { IsClosed = (Int(e, 71) & 2) != 0 };
                        foreach (Vector3 v in Points(e, 11))
                            mline.Vertexes.Add(new MLineVertex { Location = v });
                        return mline;
                    }
                case "HATCH":
                    return ReadHatch(e);
                case "TEXT":
                    {
                        // 72: 0 left, 1 centre, 2 right, 3 aligned, 4 middle, 5 fit; 73: 0 baseline,
                        // 1 bottom, 2 middle, 3 top. Any but left/baseline, aligned and fit is
                        // placed by the second point (11).
                        int h = Int(e, 72), v = Int(e, 73);
                        bool byFirst = (h == 0 && v == 0) || h == 3 || h == 5;
                        int col = h == 1 || h == 4 ? 1 : h == 2 ? 2 : 0;
                        int row = h == 4 || v == 2 ? 1 : v == 3 ? 0 : 2;
                        return new Text
                        {
                            Value = Str(e, 1),
                            Style = Style(styles, Str(e, 7)),
                            Height = Dbl(e, 40),
                            Rotation = Dbl(e, 50),
                            Position = byFirst ? Vec(e, 10) : Vec(e, 11),
                            Alignment = (TextAlignment)(row * 3 + col),
                        };
                    }
                case "MTEXT":
                    {
                        // The text comes in 250-character pieces: any number of 3s, then a 1.
                        string value = string.Concat(e.Where(p => p.Code == 3).Select(p => p.Value)) + Str(e, 1);
                        double rotation = Has(e, 50) ? Dbl(e, 50) : Math.Atan2(Dbl(e, 21), Dbl(e, 11, 1)) * 180 / Math.PI;
                        int attach = Int(e, 71, 1);
                        return new MText
                        {
                            Value = value,
                            Style = Style(styles, Str(e, 7)),
                            Height = Dbl(e, 40),
                            Rotation = rotation,
                            Position = Vec(e, 10),
                            AttachmentPoint = attach >= 1 && attach <= 9 ? (MTextAttachmentPoint)attach : MTextAttachmentPoint.TopLeft,
                        };
                    }
            }
            // Any other entity type, such as INSERT or DIMENSION, gives null here and is left out
            // of the drawing, though netDxf reads those types too.
            return null;
        }

        private static TextStyle Style(Dictionary<string, TextStyle> styles, string name)
        {
            return styles.TryGetValue(name == "" ? "STANDARD" : name, out TextStyle style) ? style : new TextStyle("Arial", FontStyle.Regular);
        }

        /// <summary>
        /// Every point given by repeated code, code+10 (and code+20) pairs, in order.
        /// </summary>
        private static List<Vector3> Points(List<Pair> e, int code)
        {
            List<Vector3> points = new List<Vector3>();
            foreach (Pair p in e)
            {
                if (p.Code == code)
                    points.Add(new Vector3(Num(p.Value), 0, 0));
                else if (p.Code == code + 10 && points.Count > 0)
                    points[points.Count - 1] = new Vector3(points[points.Count - 1].X, Num(p.Value), 0);
                else if (p.Code == code + 20 && points.Count > 0)
                    points[points.Count - 1] = new Vector3(points[points.Count - 1].X, points[points.Count - 1].Y, Num(p.Value));
            }
            return points;
        }

        /// <summary>
        /// A hatch's pairs are read in order: pattern name (2), number of paths (91), then each
        /// path (92 flags; bit 2 marks a polyline path) with its vertices or edges.
        /// </summary>
        private static Hatch ReadHatch(List<Pair> e)
        {
            Hatch hatch = new Hatch();
            hatch.Pattern.Name = Str(e, 2);
            int i = e.FindIndex(p => p.Code == 91);
            if (i < 0)
                return hatch;
            int paths = (int)Num(e[i++].Value);
            for (int n = 0; n < paths; n++)
            {
                while (i < e.Count && e[i].Code != 92)
                    i++;
                if (i >= e.Count)
                    break;
                int flags = (int)Num(e[i++].Value);
                HatchBoundaryPath path = new HatchBoundaryPath();
                hatch.BoundaryPaths.Add(path);
                bool closed = false;
                while (i < e.Count && e[i].Code != 93)
                {
                    if (e[i].Code == 73)
                        closed = e[i].Value != "0";
                    i++;
                }
                if (i >= e.Count)
                    break;
                int count = (int)Num(e[i++].Value);
                if ((flags & 2) != 0)
                {
                    Polyline poly = new Polyline { IsClosed = closed };
                    for (int k = 0; k < count && i + 1 < e.Count; k++)
                    {
                        // The bulges (42) of a polyline path are skipped here, so arcs in the path
                        // become straight segments, whereas netDxf keeps each vertex's bulge.
                        poly.Vertexes.Add(new PolylineVertex { Position = new Vector3(Num(e[i].Value), Num(e[i + 1].Value), 0) });
                        i += 2;
                        if (i < e.Count && e[i].Code == 42)
                            i++;
                    }
                    path.Edges.Add(new HatchBoundaryPath.Edge(HatchBoundaryPath.EdgeType.Polyline, poly));
                    continue;
                }
                for (int k = 0; k < count && i < e.Count; k++)
                {
                    int type = (int)Num(e[i++].Value);
                    if (type == 1)
                    {
                        List<Pair> d = Take(e, ref i, 4);
                        Line line = new Line { StartPoint = Vec(d, 10), EndPoint = Vec(d, 11) };
                        path.Edges.Add(new HatchBoundaryPath.Edge(HatchBoundaryPath.EdgeType.Line, line));
                    }
                    else if (type == 2)
                    {
                        List<Pair> d = Take(e, ref i, 6);
                        path.Edges.Add(new HatchBoundaryPath.Arc(new Vector2(Dbl(d, 10), Dbl(d, 20)), Dbl(d, 40), Dbl(d, 50), Dbl(d, 51)));
                    }
                    else if (type == 3)
                    {
                        // Ellipse edges here, and spline edges below, are only stepped over and
                        // keep no shape (null data), while netDxf reads their geometry.
                        Take(e, ref i, 8);
                        path.Edges.Add(new HatchBoundaryPath.Edge(HatchBoundaryPath.EdgeType.Ellipse, null));
                    }
                    else
                    {
                        SkipSplineEdge(e, ref i);
                        path.Edges.Add(new HatchBoundaryPath.Edge(HatchBoundaryPath.EdgeType.Spline, null));
                    }
                }
            }
            return hatch;
        }

        private static List<Pair> Take(List<Pair> e, ref int i, int count)
        {
            List<Pair> taken = e.Skip(i).Take(count).ToList();
            i += count;
            return taken;
        }

        /// <summary>
        /// Degree (94), rational (73), periodic (74), knot count (95), control point count (96),
        /// the knots (40), the control points (10, 20, with 42 weights), then fit data when a 97
        /// count is followed by fit points (11, 21) or by the path's own 97.
        /// </summary>
        private static void SkipSplineEdge(List<Pair> e, ref int i)
        {
            List<Pair> head = Take(e, ref i, 5);
            i += Int(head, 95);
            for (int k = Int(head, 96); k > 0 && i < e.Count; k--)
            {
                i += 2;
                if (i < e.Count && e[i].Code == 42)
                    i++;
            }
            if (i + 1 < e.Count && e[i].Code == 97 && (e[i + 1].Code == 11 || e[i + 1].Code == 97))
            {
                i += 1 + 2 * (int)Num(e[i].Value);
                while (i < e.Count && (e[i].Code == 12 || e[i].Code == 22 || e[i].Code == 13 || e[i].Code == 23))
                    i++;
            }
        }
    }
}
