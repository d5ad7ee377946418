using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using SurferBuddy.Panels;
using Xunit;

namespace SurferBuddy.Tests
{
    [Collection("UI")]
    public class GalleryAppsTests
    {
        private const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;

        private static void Raise(Control control, string method, EventArgs args)
        {
            typeof(Control).GetMethod(method, Hidden, null, new[] { args.GetType() }, null).Invoke(control, new object[] { args });
        }

        private static void Drop(CarouselControl carousel, IDataObject data, int x)
        {
            Point screen = carousel.PointToScreen(new Point(x, carousel.Height / 2));
            DragEventArgs args = new DragEventArgs(data, 0, screen.X, screen.Y, DragDropEffects.All, DragDropEffects.All);
            Raise(carousel, "OnDragEnter", args);
            Raise(carousel, "OnDragOver", args);
            Raise(carousel, "OnDragDrop", args);
        }

        [Fact]
        public void PartFolderFillsTheGalleryWhereImagesMoveSwapAndGo()
        {
            using (TempFolder temp = new TempFolder())
            using (frmMain form = new frmMain())
            {
                Directory.CreateDirectory(temp.Path("other"));
                string dropped = Path.Combine(temp.Path("other"), "d.png");
                foreach (string path in new[] { temp.Path("a.png"), temp.Path("b.png"), temp.Path("c.png"), dropped })
                {
                    using (Bitmap bitmap = new Bitmap(8, 8)) bitmap.Save(path, ImageFormat.Png);
                }
                File.WriteAllText(temp.Path("notes.txt"), "not an image");
                using (FileStream stream = File.Create(temp.Path("Properties")))
                {
                    new XmlSerializer(typeof(string[])).Serialize(stream, new[] { "P7", "Hinge" });
                }
                CarouselControl carousel = (CarouselControl)form.Controls.Find("CarouselControl", true)[0];
                List<GalleryImage> images = (List<GalleryImage>)typeof(CarouselControl).GetField("listGallery", Hidden).GetValue(carousel);
                Func<string> names = () => string.Join(",", images.Select(i => Path.GetFileName(i.FilePath)));

                form.OpenFolder(temp.Root);
                form.OpenFolder(temp.Root);
                Assert.Equal("a.png,b.png,c.png", names());
                Assert.Equal("P7", carousel.GetCurrentImage().PartNumber);
                Assert.Equal("Hinge", carousel.GetCurrentImage().Description);

                // A click in the right quarter brings the next image to the middle.
                int right = carousel.Width - 5;
                Raise(carousel, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, right, 10, 0));
                Raise(carousel, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, right, 10, 0));
                Assert.Equal("b.png", Path.GetFileName(carousel.GetCurrentImage().FilePath));

                // Dragged within the carousel onto its right neighbour: the two swap.
                typeof(CarouselControl).GetField("dragImage", Hidden).SetValue(carousel, carousel.GetCurrentImage());
                Drop(carousel, new DataObject(carousel), right);
                Assert.Equal("a.png,c.png,b.png", names());

                // An image file goes in at the middle; a file that is not one adds nothing.
                Drop(carousel, new DataObject(DataFormats.FileDrop, new[] { dropped }), carousel.Width / 2);
                Drop(carousel, new DataObject(DataFormats.FileDrop, new[] { temp.Path("notes.txt") }), carousel.Width / 2);
                Assert.Equal("a.png,d.png,c.png,b.png", names());

                carousel.RemoveCurrentImage();
                Assert.Equal("a.png,c.png,b.png", names());
                images.ForEach(i => i.Image.Dispose());
            }
        }

        [Fact]
        public void AppsListIsKeptAndTheUrlStaysWhenShown()
        {
            string appsFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SurferBuddy", "apps.csv");
            string before = File.Exists(appsFile) ? File.ReadAllText(appsFile) : null;
            File.Delete(appsFile);
            try
            {
                using (TempFolder temp = new TempFolder())
                {
                    string tool = temp.Path("tool.sh");
                    File.WriteAllText(tool, "#!/bin/sh\n");
                    using (frmMain form = new frmMain())
                    {
                        Raise(form.Controls.Find("tabApps", true)[0].Controls.OfType<Button>().Single(b => b.Text == "Add"), "OnClick", EventArgs.Empty);
                        AppItem item = (AppItem)form.Controls.Find("AppItem", true).Single();
                        item.textBoxEXELocation.Text = tool;
                        Raise(item.buttonGOTOURL, "OnClick", EventArgs.Empty);
                        item.textBoxEXELocation.Text = "http://localhost/tool";
                        // Left on the run button shows the path again, then the URL button the URL.
                        Raise(item.buttonExecute, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                        Assert.Equal(tool, item.textBoxEXELocation.Text);
                        Raise(item.buttonGOTOURL, "OnClick", EventArgs.Empty);
                        Assert.Equal("http://localhost/tool", item.textBoxEXELocation.Text);
                        // A file with no version resource is labelled by its name.
                        Assert.Equal("tool", item.GetFileDecription(tool));
                    }
                    using (frmMain form = new frmMain())
                    {
                        AppItem item = (AppItem)form.Controls.Find("AppItem", true).Single();
                        Assert.Equal(tool, item.setting.path);
                        Assert.Equal("http://localhost/tool", item.setting.url);
                        Raise(item.btnDelete, "OnClick", EventArgs.Empty);
                        Assert.Empty(form.Controls.Find("AppItem", true));
                        Assert.Empty(File.ReadAllLines(appsFile));
                    }
                }
            }
            finally
            {
                if (before != null) File.WriteAllText(appsFile, before);
                else File.Delete(appsFile);
            }
        }
    }
}
