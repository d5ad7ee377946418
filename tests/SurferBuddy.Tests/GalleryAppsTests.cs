/*
 * Exercises the part gallery and the apps tab of the main form by raising protected event methods
 * and reading private fields through reflection. A folder counts as a part when it holds a
 * Properties file: an XML-serialized string array whose first item is the part number and second
 * the description. OpenPart writes that file with the images and opens the folder, and the
 * carousel found on the form is then clicked, dragged onto and driven through its right-click
 * menu. Alt is simulated by writing into Mono's X11 key table, so that test runs only under that
 * backend.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using SurferBuddy.Controls;
using SurferBuddy.Panels;
using Xunit;
using static SurferBuddy.Tests.ControlEvents;

namespace SurferBuddy.Tests
{
    [Collection("UI")]
    public class GalleryAppsTests
    {
        /// <summary>
        /// Private instance members, used to reach the carousel's listGallery, dragImage and
        /// contextMenuStrip1 fields.
        /// </summary>
        private const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;

        private static void Drop(CarouselControl carousel, IDataObject data, int x)
        {
            // DragEventArgs carries screen coordinates, so the point at x and half the height is
            // converted from client space first.
            Point screen = carousel.PointToScreen(new Point(x, carousel.Height / 2));
            DragEventArgs args = new DragEventArgs(data, 0, screen.X, screen.Y, DragDropEffects.All, DragDropEffects.All);
            // Raised in the order of a real drag, enter, over, then drop, with the same arguments
            // each time.
            Raise(carousel, "OnDragEnter", args);
            Raise(carousel, "OnDragOver", args);
            Raise(carousel, "OnDragDrop", args);
        }

        /// <summary>
        /// Mono's record of the keys held down, where it finds Alt for Control.ModifierKeys.
        /// </summary>
        private static byte[] KeysHeld()
        {
            // GetType returns null outside Mono's X11 backend, and the next line would then throw.
            Type x11 = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11");
            object keyboard = x11.GetField("Keyboard", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // The returned array is the live table, so writes made through it change what
            // Control.ModifierKeys reports.
            return (byte[])keyboard.GetType().GetField("key_state_table", Hidden).GetValue(keyboard);
        }

        /// <summary>
        /// Part P7 with images 8, 9, ... pixels wide, opened in the file browser.
        /// </summary>
        private static CarouselControl OpenPart(frmMain form, TempFolder temp, params string[] images)
        {
            for (int i = 0; i < images.Length; i++)
            {
                // Image i is 8 + i pixels wide and 8 high: the first is 8 by 8, the second 9 by 8.
                using (Bitmap bitmap = new Bitmap(8 + i, 8)) bitmap.Save(temp.Path(images[i]), ImageFormat.Png);
            }
            using (FileStream stream = File.Create(temp.Path("Properties")))
            {
                new XmlSerializer(typeof(string[])).Serialize(stream, new[] { "P7", "Hinge" });
            }
            // The form is shown before the folder is opened. The carousel is then found by name
            // anywhere in the control tree; the lookup throws if no such control exists.
            form.Show();
            form.OpenFolder(temp.Root);
            return (CarouselControl)form.Controls.Find("CarouselControl", true)[0];
        }

        /// <summary>
        /// A click in the right quarter brings the next image to the middle.
        /// </summary>
        private static void ClickRightQuarter(CarouselControl carousel)
        {
            // x = Width - 5 lies in the right quarter; raising down and then up counts as a single
            // click.
            MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, carousel.Width - 5, 10, 0);
            Raise(carousel, "OnMouseDown", click);
            Raise(carousel, "OnMouseUp", click);
        }

        /// <summary>
        /// Clicks the item of the menu a right-click in the middle opens.
        /// </summary>
        private static void RunFromMenu(CarouselControl carousel, string item)
        {
            // The right button opens the menu on mouse up, in the middle of the carousel.
            Raise(carousel, "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, carousel.Width / 2, carousel.Height / 2, 0));
            ContextMenuStrip menu = (ContextMenuStrip)typeof(CarouselControl).GetField("contextMenuStrip1", Hidden).GetValue(carousel);
            Assert.True(menu.Visible);
            // The menu is closed before the click so no open menu is left behind, and Single fails
            // if the item text is missing or repeated.
            menu.Close();
            menu.Items.Cast<ToolStripItem>().Single(i => i.Text == item).PerformClick();
        }

        [Fact]
        public void QuickViewShowsTheGalleryImage()
        {
            using (TempFolder temp = new TempFolder())
            using (frmMain form = new frmMain())
            {
                // c.png is written straight into the folder rather than passed to OpenPart, so it
                // joins the part as an 8 by 400 image after a.png and b.png.
                using (Bitmap bitmap = new Bitmap(8, 400)) bitmap.Save(temp.Path("c.png"), ImageFormat.Png);
                CarouselControl carousel = OpenPart(form, temp, "a.png", "b.png");
                ClickRightQuarter(carousel);
                RunFromMenu(carousel, "Open in QuickView");
                TabPage quickView = (TabPage)form.Controls.Find("tabQuickView", true)[0];
                ImagePane pane = quickView.Controls.OfType<ImagePane>().Single();
                Assert.Same(quickView, ((TabControl)quickView.Parent).SelectedTab);
                // One click moved the middle to b.png, which is 9 by 8.
                Assert.Equal(new Size(9, 8), pane.Image.Size);

                // A tall image in the wide pane is fitted to its height, not cut off.
                ClickRightQuarter(carousel);
                // The second click brings c.png, the tall image, to the middle.
                RunFromMenu(carousel, "Open in QuickView");
                Assert.Equal(new Size(8, 400), pane.Image.Size);
                Assert.True(pane.Width > pane.Height);
                // drawRect is where the image is drawn; fitting to the height keeps it inside the
                // pane in both directions.
                RectangleF fitted = pane.drawRect;
                Assert.True(fitted.Height <= pane.Height && fitted.Width <= pane.Width);

                // Zooming out ten steps and more keeps the image shown, the right way round.
                for (int i = 0; i < 12; i++) Raise(pane, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 10, 10, -120));
                Assert.True(pane.Zoom > 0);
            }
        }

        [Fact]
        public void ZipAllGoesToTheChosenFolderWithoutUsbDrive()
        {
            // The working directory is process-wide, so it is saved here and restored in the
            // finally block.
            string directory = Environment.CurrentDirectory;
            using (TempFolder temp = new TempFolder())
            using (TempFolder usb = new TempFolder())
            using (frmMain form = new frmMain())
            {
                try
                {
                    // images.zip is made here first.
                    Environment.CurrentDirectory = temp.Root;
                    CarouselControl carousel = OpenPart(form, temp, "a.png", "b.png");
                    // The answers give the second temporary folder to the folder dialog that
                    // follows the no-drive message.
                    using (DialogAnswers answers = new DialogAnswers(usb.Root))
                    {
                        RunFromMenu(carousel, "Zip All and Ship to USB");
                        Assert.Equal(new[] { "No USB Jump Drive Found, please browse and select" }, answers.Messages);
                    }
                    using (ZipArchive zip = ZipFile.OpenRead(usb.Path("images.zip")))
                    {
                        // Names are sorted before comparing, so the order of the entries in the
                        // archive does not matter.
                        Assert.Equal(new[] { "a.png", "b.png" }, zip.Entries.Select(e => e.Name).OrderBy(n => n));
                    }
                    // The archive is made in the working directory but must not be left there
                    // after shipping.
                    Assert.False(File.Exists(temp.Path("images.zip")));
                }
                finally
                {
                    Environment.CurrentDirectory = directory;
                }
            }
        }

        [Fact]
        public void PartFolderFillsTheGalleryWhereImagesMoveSwapAndGo()
        {
            using (TempFolder temp = new TempFolder())
            using (frmMain form = new frmMain())
            {
                Directory.CreateDirectory(temp.Path("other"));
                // d.png lives outside the part folder, so it reaches the gallery only by the drop
                // below.
                string dropped = Path.Combine(temp.Path("other"), "d.png");
                using (Bitmap bitmap = new Bitmap(8, 8)) bitmap.Save(dropped, ImageFormat.Png);
                File.WriteAllText(temp.Path("notes.txt"), "not an image");
                File.WriteAllText(temp.Path("e.svg"), "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"8\" height=\"8\"/>");
                CarouselControl carousel = OpenPart(form, temp, "a.png", "b.png", "c.png");
                // The field holds the list itself, so names() always shows the current order.
                List<GalleryImage> images = (List<GalleryImage>)typeof(CarouselControl).GetField("listGallery", Hidden).GetValue(carousel);
                Func<string> names = () => string.Join(",", images.Select(i => Path.GetFileName(i.FilePath)));

                // Opening the part again must not add the images a second time. The test expects
                // only the three PNGs, not notes.txt or e.svg.
                form.OpenFolder(temp.Root);
                Assert.Equal("a.png,b.png,c.png", names());
                Assert.Equal("P7", carousel.GetCurrentImage().PartNumber);
                Assert.Equal("Hinge", carousel.GetCurrentImage().Description);

                ClickRightQuarter(carousel);
                // right is the x of the right neighbour of the middle image, used as the drop
                // point.
                int right = carousel.Width - 5;
                Assert.Equal("b.png", Path.GetFileName(carousel.GetCurrentImage().FilePath));

                // Dragged within the carousel onto its right neighbour: the two swap.
                typeof(CarouselControl).GetField("dragImage", Hidden).SetValue(carousel, carousel.GetCurrentImage());
                Drop(carousel, new DataObject(carousel), right);
                // b.png, the current image, and c.png, its right neighbour, trade places.
                Assert.Equal("a.png,c.png,b.png", names());

                // With Alt held (move) the swap back loses no image.
                const int altKey = 0x12;
                typeof(CarouselControl).GetField("dragImage", Hidden).SetValue(carousel, carousel.GetCurrentImage());
                // Setting 0x80 in the Alt entry makes Mono report Alt as held, which the next
                // assertion confirms.
                KeysHeld()[altKey] |= 0x80;
                try
                {
                    Assert.Equal(Keys.Alt, Control.ModifierKeys);
                    Drop(carousel, new DataObject(carousel), right);
                }
                finally
                {
                    // The bit is cleared in the finally block, so Alt never stays held for later
                    // tests.
                    KeysHeld()[altKey] &= 0x7f;
                }
                Assert.Equal("a.png,b.png,c.png", names());

                // An image file goes in at the middle; a file that is not one, or an svg the loader
                // cannot read, adds nothing.
                Drop(carousel, new DataObject(DataFormats.FileDrop, new[] { dropped }), carousel.Width / 2);
                Drop(carousel, new DataObject(DataFormats.FileDrop, new[] { temp.Path("notes.txt") }), carousel.Width / 2);
                Drop(carousel, new DataObject(DataFormats.FileDrop, new[] { temp.Path("e.svg") }), carousel.Width / 2);
                // The dropped image goes in second, at the middle; the text file and the
                // unreadable svg leave the list as it was.
                Assert.Equal("a.png,d.png,b.png,c.png", names());

                // The dropped image is the current one here, so removing it brings back the three
                // original images.
                carousel.RemoveCurrentImage();
                Assert.Equal("a.png,b.png,c.png", names());
                // The gallery images are disposed here so their bitmaps do not stay in memory
                // after the test.
                images.ForEach(i => i.Image.Dispose());
            }
        }

        [Fact]
        public void AppsListIsKeptAndTheUrlStaysWhenShown()
        {
            // The apps list lives in the user's application data, so any existing list is saved
            // first and put back afterwards.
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
                        // Add is the apps tab button whose text is "Add"; raising its OnClick adds
                        // one AppItem row.
                        Raise(form.Controls.Find("tabApps", true)[0].Controls.OfType<Button>().Single(b => b.Text == "Add"), "OnClick", EventArgs.Empty);
                        AppItem item = (AppItem)form.Controls.Find("AppItem", true).Single();
                        item.textBoxEXELocation.Text = tool;
                        // The URL button is pressed while the path is shown, and the URL is typed
                        // into the same text box afterwards.
                        Raise(item.buttonGOTOURL, "OnClick", EventArgs.Empty);
                        item.textBoxEXELocation.Text = "http://localhost/tool";
                        // Left on the run button shows the path again, then the URL button the URL.
                        Raise(item.buttonExecute, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                        Assert.Equal(tool, item.textBoxEXELocation.Text);
                        Raise(item.buttonGOTOURL, "OnClick", EventArgs.Empty);
                        Assert.Equal("http://localhost/tool", item.textBoxEXELocation.Text);
                        // A file with no version resource is labelled by its name.
                        Assert.Equal("tool", item.GetFileDescription(tool));
                        // A second row with a typed path: both rows keep the key "".
                        Raise(form.Controls.Find("tabApps", true)[0].Controls.OfType<Button>().Single(b => b.Text == "Add"), "OnClick", EventArgs.Empty);
                        // The second row is the AppItem that is not the first; its path points to
                        // a file that does not exist.
                        form.Controls.Find("AppItem", true).Cast<AppItem>().Single(i => i != item).textBoxEXELocation.Text = "/nonexistent/app-b";
                    }
                    // A fresh form reads the rows back from apps.csv, so what it shows is what the
                    // first form saved.
                    using (frmMain form = new frmMain())
                    {
                        // The second row's delete button removes that row only.
                        Raise(form.Controls.Find("AppItem", true).Cast<AppItem>().Single(i => i.setting.path == "/nonexistent/app-b").btnDelete, "OnClick", EventArgs.Empty);
                        // The deleted row is removed from the file at once.
                        Assert.DoesNotContain("app-b", File.ReadAllText(appsFile));
                        AppItem item = (AppItem)form.Controls.Find("AppItem", true).Single();
                        // The remaining row kept both the path and the URL typed for it.
                        Assert.Equal(tool, item.setting.path);
                        Assert.Equal("http://localhost/tool", item.setting.url);
                        Raise(item.btnDelete, "OnClick", EventArgs.Empty);
                        Assert.Empty(form.Controls.Find("AppItem", true));
                        // Deleting the last row leaves apps.csv present but with no lines.
                        Assert.Empty(File.ReadAllLines(appsFile));
                    }
                }
            }
            finally
            {
                // An apps list that existed before is written back; otherwise the file created
                // here is removed.
                if (before != null) File.WriteAllText(appsFile, before);
                else File.Delete(appsFile);
            }
        }
    }
}
