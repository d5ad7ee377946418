using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SurferBuddy.ActionObjects;
using SurferBuddy.Enums;
using SurferBuddy.PreviewControls;
using Xunit;

namespace SurferBuddy.Tests
{
    [Collection("UI")]
    public class DxfTests
    {
        /// <summary>
        /// Group code / value pairs: a layer table and one entity of each kind the viewer draws.
        /// The closed LWPOLYLINE goes (10,10) (40,10) (40,30) (10,30) with bulges 0.4, -0.4, 0, 0.4.
        /// Then two partial ellipses (0 to 180 degrees; 90 to 270 degrees with the major axis along
        /// Y), a closed three-vertex MLINE and a HATCH with a four-vertex and a two-vertex polyline
        /// boundary.
        /// </summary>
        private static string Drawing()
        {
            object[] p =
            {
                0, "SECTION", 2, "TABLES", 0, "TABLE", 2, "LAYER", 0, "LAYER", 2, "0", 62, 7,
                0, "LAYER", 2, "POLY", 62, 30, 0, "ENDTAB", 0, "ENDSEC", 0, "SECTION", 2, "ENTITIES",
                0, "LINE", 62, 1, 10, 0, 20, 0, 11, 140, 21, 0,
                0, "CIRCLE", 62, 5, 10, 20, 20, 60, 40, 10,
                0, "ARC", 62, 3, 10, 50, 20, 60, 40, 10, 50, 0, 51, 180,
                0, "ELLIPSE", 62, 6, 10, 80, 20, 60, 11, 15, 21, 0, 40, 0.5, 41, 0, 42, 6.283185,
                0, "LWPOLYLINE", 8, "POLY", 90, 4, 70, 1, 10, 10, 20, 10, 42, 0.4, 10, 40, 20, 10, 42, -0.4,
                10, 40, 20, 30, 10, 10, 20, 30, 42, 0.4,
                0, "POLYLINE", 62, 4, 66, 1, 70, 0, 0, "VERTEX", 10, 60, 20, 10, 0, "VERTEX", 10, 70, 20, 25,
                0, "VERTEX", 10, 80, 20, 10, 0, "SEQEND",
                0, "SPLINE", 420, 0x996633, 70, 8, 73, 3, 10, 10, 20, 80, 10, 50, 20, 95, 10, 90, 20, 80,
                0, "SOLID", 62, 40, 10, 110, 20, 10, 11, 130, 21, 10, 12, 110, 22, 30, 13, 130, 23, 30,
                0, "HATCH", 62, 140, 10, 0, 20, 0, 2, "SOLID", 70, 1, 91, 1, 92, 1, 93, 3,
                72, 1, 10, 110, 20, 40, 11, 130, 21, 40, 72, 1, 10, 130, 20, 40, 11, 130, 21, 60,
                72, 1, 10, 130, 20, 60, 11, 110, 21, 40, 97, 0, 75, 0,
                0, "TEXT", 62, 1, 10, 110, 20, 75, 40, 6, 1, "TEXT",
                0, "MTEXT", 62, 5, 10, 110, 20, 100, 40, 5, 71, 1, 1, "{\\fArial|b1;M}\\PTEXT",
                0, "ELLIPSE", 62, 2, 10, 170, 20, 20, 11, 16, 21, 0, 40, 0.5, 41, 0, 42, Math.PI,
                0, "ELLIPSE", 62, 9, 10, 170, 20, 56, 11, 0, 21, 16, 40, 0.5, 41, Math.PI / 2, 42, Math.PI * 3 / 2,
                0, "MLINE", 62, 8, 71, 3, 72, 3, 11, 150, 21, 80, 11, 165, 21, 95, 11, 180, 21, 80,
                0, "HATCH", 62, 250, 10, 0, 20, 0, 2, "SOLID", 70, 1, 91, 2, 92, 2, 72, 0, 73, 1, 93, 4,
                10, 150, 20, 100, 10, 165, 20, 100, 10, 165, 20, 110, 10, 150, 20, 110, 97, 0,
                92, 2, 72, 0, 73, 0, 93, 2, 10, 152, 20, 105, 10, 163, 20, 105, 97, 0, 75, 0,
                0, "ENDSEC", 0, "EOF",
            };
            return string.Join("\n", p.Select(v => Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture))) + "\n";
        }

        [Fact]
        public void ThreeDViewerDrawsADxfThroughTheSameReader()
        {
            using (TempFolder temp = new TempFolder())
            {
                File.WriteAllText(temp.Path("a.dxf"), Drawing());
                ThreeDViewer viewer = new ThreeDViewer();
                viewer.LoadFile(temp.Path("a.dxf"));
                Assert.True(viewer.ProcessLoadFile());
                DxfActionObject dxf = Assert.IsType<DxfActionObject>(viewer.actionObject);
                Assert.Contains(dxf.segments, s => s.Type == SHAPE_TYPE.LWPOLYLINE);
            }
        }

        [Fact]
        public void BulgeArcsEndAtTheirVertices()
        {
            using (TempFolder temp = new TempFolder())
            {
                File.WriteAllText(temp.Path("a.dxf"), Drawing());
                DxfActionObject dxf = new DxfActionObject();
                Assert.True(dxf.LoadFile(temp.Path("a.dxf")));
                Segment poly = dxf.segments.Single(s => s.Type == SHAPE_TYPE.LWPOLYLINE);
                // Each vertex in turn is where the path arrives, back to the first.
                float[,] vertices = { { 40, 10 }, { 40, 30 }, { 10, 30 }, { 10, 10 } };
                int at = 0;
                foreach (GLLine line in poly.lines)
                    if (at < 4 && Math.Abs(line.p2.X - vertices[at, 0]) < 0.05 && Math.Abs(line.p2.Y - vertices[at, 1]) < 0.05)
                        at++;
                Assert.Equal(4, at);
                // A bulge b bows a chord c out by b*c/2: 6 below the first edge (30 long), 4 left
                // of the last (20 long) and, for -0.4, 4 inward from the second.
                Assert.Equal(4, poly.lines.Min(l => l.p2.Y), 1);
                Assert.Equal(6, poly.lines.Min(l => l.p2.X), 1);
                Assert.Equal(36, poly.lines.Where(l => l.p2.X > 30 && l.p2.Y > 12 && l.p2.Y < 28).Min(l => l.p2.X), 1);
            }
        }

        [Fact]
        public void DxfFilePreviewsInDxfViewer()
        {
            using (TempFolder temp = new TempFolder())
            using (frmMain form = new frmMain())
            {
                form.Show();
                File.WriteAllText(temp.Path("a.dxf"), Drawing());
                File.WriteAllText(temp.Path("b.dxf"), "not a drawing");
                File.WriteAllText(temp.Path("c.dxf"), "0\nSECTION\n2\nENTITIES\n0\nLINE\n10\n5\n20\n5\n11\n5\n21\n5\n0\nENDSEC\n0\nEOF\n");
                // Each entity, in the drawing's order, in its colour: by index, by layer or true colour.
                var segments = ShowInPreview(form, temp.Path("a.dxf")).actionObject.segments;
                Assert.Equal(new[] { 0xFF0000, 0x0000FF, 0x00FF00, 0xFF00FF, 0xFF7F00, 0x00FFFF, 0x996633, 0xFFBF00, 0x00BFFF, 0xFF0000, 0x0000FF, 0xFFFF00, 0xC0C0C0, 0x808080, 0x333333 },
                    segments.Select(g => g.color.ToArgb() & 0xFFFFFF));
                // The upper half of the first ellipse, the lower half of the upright second one
                // (x from, x to, y from, y to); every edge of the multiline and of both boundaries
                // (where each line ends).
                Assert.Equal(new[] { 154f, 186, 20, 28 }, Extent(segments[11]));
                Assert.Equal(new[] { 162f, 178, 40, 56 }, Extent(segments[12]));
                Assert.Equal(new[] { 165f, 95, 180, 80, 150, 80 }, segments[13].lines.SelectMany(l => new[] { l.p2.X, l.p2.Y }));
                Assert.Equal(new[] { 165f, 100, 165, 110, 150, 110, 150, 100, 163, 105 }, segments[14].lines.SelectMany(l => new[] { l.p2.X, l.p2.Y }));
                // A file the reader refuses leaves the viewer empty, with no scrollbars.
                DxfViewer empty = ShowInPreview(form, temp.Path("b.dxf"));
                Assert.Null(empty.actionObject);
                Assert.DoesNotContain(empty.Controls.OfType<ScrollBar>(), b => b.Visible);
                empty.DrawToBitmap(new System.Drawing.Bitmap(200, 200), new System.Drawing.Rectangle(0, 0, 200, 200));
                // A drawing all at one point needs no scrollbars.
                DxfViewer point = ShowInPreview(form, temp.Path("c.dxf"));
                Assert.DoesNotContain(point.Controls.OfType<ScrollBar>(), b => b.Visible);
                point.DrawToBitmap(new System.Drawing.Bitmap(200, 200), new System.Drawing.Rectangle(0, 0, 200, 200));
            }
        }

        /// <summary>
        /// The segment's lines' x from, x to, y from and y to, to the nearest unit.
        /// </summary>
        private static float[] Extent(Segment segment)
        {
            var points = segment.lines.SelectMany(l => new[] { l.p1, l.p2 }).ToList();
            return new[] { points.Min(p => p.X), points.Max(p => p.X), points.Min(p => p.Y), points.Max(p => p.Y) }.Select(v => (float)Math.Round(v)).ToArray();
        }

        /// <summary>
        /// Runs the default (Preview) action on the file, then lets the viewer's timer and worker
        /// load it. A message box left open by a failure is closed so the test cannot hang.
        /// </summary>
        private static DxfViewer ShowInPreview(frmMain form, string path)
        {
            using (System.Windows.Forms.Timer guard = new System.Windows.Forms.Timer { Interval = 5000 })
            {
                guard.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList()) f.Close(); };
                guard.Start();
                new Actions.Preview().DoAction(path, new FileType(GroupTypes.File, path), form);
            }
            DxfViewer viewer = (DxfViewer)form.Controls.Find("pnlPreview", true)[0].Controls[0];
            DateTime end = DateTime.Now.AddSeconds(3);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return viewer;
        }
    }
}
