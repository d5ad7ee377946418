/*
 * Loads G-code, SVG, STL and point cloud files into ThreeDViewer and checks what each loader
 * builds: bounds, paths, lines, meshes and timing. Load calls LoadFile and then ProcessLoadFile
 * synchronously, and private fields are read through reflection. The preview test instead goes
 * through the Preview action on a shown main window. It waits for the viewer's timer and
 * background worker, then checks the GL buffers, the bottom view, freeing the texture, and the
 * replacement of a viewer by one whose file is refused.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using SurferBuddy.ActionObjects;
using SurferBuddy.PreviewControls;
using Xunit;
using static SurferBuddy.Tests.ControlEvents;

namespace SurferBuddy.Tests
{
    [Collection("UI")]
    public class ThreeDViewerTests
    {
        // As the viewer loads a file (ProcessLoadFile is what its timer starts in the background).
        static ActionObject Load(string path)
        {
            ThreeDViewer viewer = new ThreeDViewer();
            viewer.LoadFile(path);
            Assert.True(viewer.ProcessLoadFile());
            return viewer.actionObject;
        }

        static T Field<T>(object o, string name)
        {
            // Reads public or private instance fields. GetField returns null for an unknown name,
            // which then throws NullReferenceException.
            return (T)o.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        static void Bounds(ActionObject o, float xMin, float xMax, float yMin, float yMax, float zMin, float zMax)
        {
            // Values are rounded to two decimals so float noise does not fail the comparison.
            Assert.Equal(new[] { xMin, xMax, yMin, yMax, zMin, zMax }, new[] { o.XMin, o.XMax, o.YMin, o.YMax, o.ZMin, o.ZMax }.Select(v => (float)Math.Round(v, 2)));
        }

        [Fact]
        public void LayeredGCodeGivesOnePathPerToolAndLayersInRuns()
        {
            using (TempFolder temp = new TempFolder())
            {
                string path = temp.Path("part.gcode");
                // M790 marks a layer. T0's first layer visits (10,10), (30,10), (30,30), (10,30),
                // (10,10), which is 5 points. T7 visits (50,10), (70,10), (70,30), which is 3.
                // T0's second layer visits (10,10), (30,10), (30,30), which is 3.
                File.WriteAllLines(path, new[] { "M790", "T0", "G1 X10 Y10 Z0.3 F1200", "G1 X30 Y10 E1", "G1 X30 Y30 E2", "G1 X10 Y30 E3", "G1 X10 Y10 E4",
                    "T7", "G1 X50 Y10", "G1 X70 Y10 E5", "G1 X70 Y30 E6", "M790", "T0", "G1 X10 Y10 Z0.6", "G1 X30 Y10 E7", "G1 X30 Y30 E8" });
                ActionObject o = Load(path);
                Bounds(o, 10, 70, 10, 30, 0.3f, 0.6f);
                // Two M790 markers give a LayerCounter of 1.
                Assert.Equal(1, Field<int>(o, "LayerCounter"));
                // T7 is head 6 (converted once, not twice).
                Assert.Equal(new[] { 0, 6 }, Enumerable.Range(0, 15).Where(i => Field<bool[]>(o, "HeadsUsed")[i]));
                var heads = Field<LinkedList<GCodePath>[]>(o, "segments");
                // Head 0 holds one path whose two point lists are its two layers, with 5 and 3
                // points.
                Assert.Equal(new[] { 5, 3 }, heads[0].Single().pointsLists.Select(l => l.Count));
                Assert.Equal(new[] { 3 }, heads[6].Single().pointsLists.Select(l => l.Count));
            }
        }

        [Fact]
        public void NcGCodeDrawsArcsHelixAndKeepsPlaceThroughG92()
        {
            using (TempFolder temp = new TempFolder())
            {
                string path = temp.Path("mill.gcode");
                // G0 is the one travel move. G1 Z0 is 1 line, the G3 half circle from (0,0) to
                // (20,0) around (10,0) is 90 chords, and G1 X20 Y20 and the move after G92 add 1
                // each, for 93.
                File.WriteAllLines(path, new[] { "G0 X0 Y0 Z5", "G1 Z0 F600", "G3 X20 Y0 I10 J0 Z4", "G1 X20 Y20", "G92 X5 Z2", "G1 X10 Z3" });
                ActionObject o = Load(path);
                var lines = Field<List<GCodeLine>>(o, "ncLines");
                Assert.Equal(1 + 90 + 1 + 1, lines.Count);
                Assert.Single(Field<IList>(o, "travelMoves"));
                // The helix climbs from Z 0 to 4 (not Z - I) under the half circle through (10, -10).
                Bounds(o, 0, 25, -10, 20, 0, 5);
                // After G92 the next line starts where the tool is, and Z moves the same way as X.
                Assert.Equal(new[] { 20, 20, 4, 25, 20, 5f }, new[] { lines.Last().p1, lines.Last().p2 }.SelectMany(p => new[] { p.X, p.Y, p.Z }).Select(v => (float)Math.Round(v, 2)));

                // A K word ends the I before it (the half circle, not a line), and a circle's
                // length and time are its 36 chords', counted once (lines and arc chords time at 100).
                File.WriteAllLines(path, new[] { "G1 X0 Y0 F600", "G3X20Y0I10K0J0", "G81 X40 Y0 D10" });
                o = Load(path);
                lines = Field<List<GCodeLine>>(o, "ncLines");
                // The G81 hole of diameter D10 at X40 reaches X 45 and Y 5, while the arc still
                // reaches Y −10.
                Bounds(o, 0, 45, -10, 5, 0, 0);
                // RegularMoveLength is the sum of every chord. PrintTime divides the length of the
                // first 91 lines (the G1 and 90 arc chords) by 100 and the rest by 10.
                Assert.Equal(new[] { lines.Sum(l => l.dist), lines.Take(91).Sum(l => l.dist) / 100 + lines.Skip(91).Sum(l => l.dist) / 10 }.Select(v => Math.Round(v, 3)),
                    new[] { Field<double>(o, "RegularMoveLength"), Field<double>(o, "PrintTime") }.Select(v => Math.Round(v, 3)));
            }
        }

        [Fact]
        public void SvgShapesBecomeLinesWherePathsReallyStart()
        {
            using (TempFolder temp = new TempFolder())
            {
                string path = temp.Path("plate.svg");
                // A group with an attribute of its own but no "z" is a plain group at height 0.
                File.WriteAllText(path, "<svg xmlns='http://www.w3.org/2000/svg' width='200' height='200'><g data-part='plate'>"
                    + "<path d='M 10 10 L 50 10 L 50 50'/><path d='m 60 10 l 40 0 l 0 40 z'/><line x1='0' y1='0' x2='100' y2='0' stroke='black'/>"
                    + "<rect x='10' y='60' width='30' height='20'/><circle cx='100' cy='100' r='20'/><polyline points='0,150 50,150 50,190'/></g></svg>");
                ActionObject o = Load(path);
                List<Segment> segments = Field<List<Segment>>(o, "segments");
                // Drawn lines (Svg's polyline path repeats its first point).
                Assert.Equal(new[] { 2, 3, 1, 4, 2 }, segments.Where(g => g.Type != SHAPE_TYPE.CIRCLE).Select(g => g.lines.Count(l => l.p1 != l.p2)));
                // LineCount includes zero-length lines, such as the repeated first point.
                Assert.Equal(segments.Sum(g => g.lines.Count), o.LineCount);
                Assert.True(segments.Single(g => g.Type == SHAPE_TYPE.CIRCLE).lines.Count > 8);
                // Relative m 60 10 l 40 0 gives (60,10)–(100,10). The path's third line is z
                // closing (100,50) back to (60,10).
                Assert.Equal(new[] { 10, 10, 50, 10f, 60, 10, 100, 10, 100, 50, 60, 10 },
                    new[] { segments[0].lines[0], segments[1].lines[0], segments[1].lines[2] }.SelectMany(l => new[] { l.p1.X, l.p1.Y, l.p2.X, l.p2.Y }));
            }
        }

        [Fact]
        public void StlCubeReadsAsciiAndBinaryAndSitsMidBed()
        {
            using (TempFolder temp = new TempFolder())
            {
                // c holds the eight corners of a 20-unit cube, and f holds its 12 triangles as
                // corner index triples.
                float[] c = { 0, 0, 0, 20, 0, 0, 20, 20, 0, 0, 20, 0, 0, 0, 20, 20, 0, 20, 20, 20, 20, 0, 20, 20 };
                int[] f = { 0, 2, 1, 0, 3, 2, 4, 5, 6, 4, 6, 7, 0, 1, 5, 0, 5, 4, 1, 2, 6, 1, 6, 5, 2, 3, 7, 2, 7, 6, 3, 0, 4, 3, 4, 7 };
                File.WriteAllText(temp.Path("ascii.stl"), "solid cube\n" + string.Concat(Enumerable.Range(0, 12).Select(t => "facet normal 0 0 0\nouter loop\n"
                    + string.Concat(Enumerable.Range(0, 3).Select(k => "vertex " + string.Join(" ", c.Skip(3 * f[3 * t + k]).Take(3)) + "\n")) + "endloop\nendfacet\n")) + "endsolid cube\n");
                using (BinaryWriter w = new BinaryWriter(File.Create(temp.Path("binary.stl"))))
                {
                    // Binary STL layout: an 80-byte header, a 32-bit triangle count, then for each
                    // triangle a 12-byte normal, nine floats and a 2-byte attribute.
                    w.Write(new byte[80]);
                    w.Write(12);
                    for (int t = 0; t < 12; t++)
                    {
                        w.Write(new byte[12]);
                        // k / 3 picks the triangle's vertex and k % 3 the coordinate.
                        for (int k = 0; k < 9; k++) w.Write(c[3 * f[3 * t + k / 3] + k % 3]);
                        w.Write((short)0);
                    }
                }
                foreach (string name in new[] { "ascii.stl", "binary.stl" })
                {
                    StlActionObject o = (StlActionObject)Load(temp.Path(name));
                    Assert.Equal(12, o.listMesh.Count);
                    Bounds(o, 0, 20, 0, 20, 0, 20);
                    // Both formats must give the same placement on the bed.
                    Assert.Equal(new[] { 190f, 150f }, new[] { o.xOffset, o.yOffset });
                    // The file normals are zero, so this one comes from vertex order. Triangle
                    // (0,0,0), (20,20,0), (20,0,0) gives the cross product (0,0,−400), which
                    // normalizes to (0,0,−1).
                    Assert.Equal(new Vector3(0, 0, -1), o.listMesh[0].normal);
                }
            }
        }
    }
}

namespace SurferBuddy.Tests
{
    [Collection("UI")]
    public class ThreeDViewerPreviewTests
    {
        [Fact]
        public void PointCloudPreviewIsTriangulatedAndDrawn()
        {
            using (TempFolder temp = new TempFolder())
            using (frmMain form = new frmMain())
            {
                string path = temp.Path("scan.pcd");
                // A 5 × 5 grid spaced 10 apart with Z = column × row, so Z tops out at 4 × 4 = 16.
                File.WriteAllLines(path, Enumerable.Range(0, 25).Select(i => "X" + i % 5 * 10 + " Y" + i / 5 * 10 + " Z" + (i % 5) * (i / 5)));
                form.Show();
                ThreeDViewer viewer = Preview(form, path);
                // The viewer loads on its timer and draws on the next paint.
                WaitFor(() => viewer.actionObject?.hasBuf ?? false, 30);
                ActionObject o = viewer.actionObject;
                Assert.True(o.hasBuf);
                Assert.Equal(new[] { 0, 40, 0, 40, 0, 16f }, new[] { o.XMin, o.XMax, o.YMin, o.YMax, o.ZMin, o.ZMax });
                int triangles = ((List<Mesh>)o.GetType().GetField("listMesh").GetValue(o)).Count;
                // Each of the 4 × 4 grid squares is split into two triangles, giving 32.
                Assert.Equal(32, triangles);
                // One index per drawn vertex, three per triangle.
                int[] indices = (int[])o.GetType().GetField("indices", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
                // Indices run 0 to 95 in order, one per vertex of each triangle.
                Assert.Equal(Enumerable.Range(0, 3 * triangles), indices);

                ((ToolStripMenuItem)typeof(ThreeDViewer).GetField("toolStripMenuItemBottom", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(viewer)).PerformClick();
                // The Bottom item sets rotX to −90 and rotZ to 180.
                Assert.Equal(new[] { -90f, 180f }, new[] { viewer.rotX, viewer.rotZ });

                // Disposing the point cloud, as its viewer does when replaced, frees the height
                // texture its draw left bound.
                int texture = GL.GetInteger(GetPName.TextureBinding2D);
                Assert.True(GL.IsTexture(texture));
                o.Dispose();
                Assert.False(GL.IsTexture(texture));

                // A point cloud its loader refuses leaves the next viewer's bed empty, with no
                // message; the replaced viewer lets go of its GL window.
                Control gl = viewer.Controls.Find("glControl", false)[0];
                File.WriteAllText(temp.Path("empty.pcd"), "");
                // DialogAnswers gathers the messages shown while it is active.
                using (DialogAnswers answers = new DialogAnswers())
                {
                    ThreeDViewer next = Preview(form, temp.Path("empty.pcd"));
                    var worker = (System.ComponentModel.BackgroundWorker)typeof(ThreeDViewer).GetField("backgroundWorker", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(next);
                    // Waits until the load request, the background worker and the redraw request
                    // have all finished.
                    WaitFor(() => !next.RequestLoadFile && !worker.IsBusy && !next.RequestRedraw, 30);
                    // Runs pending messages so the replaced viewer's disposal can take effect.
                    Application.DoEvents();
                    Assert.Null(next.actionObject);
                    Assert.Empty(answers.Messages);
                    Assert.True(gl.IsDisposed);
                }
            }
        }

        private static ThreeDViewer Preview(frmMain form, string path)
        {
            // The Preview action replaces the contents of pnlPreview, and its first child is the
            // new viewer.
            new SurferBuddy.Actions.Preview().DoAction(path, new FileType(Enums.GroupTypes.File, path), form);
            return (ThreeDViewer)form.Controls.Find("pnlPreview", true)[0].Controls[0];
        }
    }
}
