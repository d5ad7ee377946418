/*
 * Shows a gallery of images as a horizontal carousel: a large center image, a smaller one on each
 * side, and a fourth image off-screen at the left that slides in during a move. The list and
 * currentIndex hold the state, refreshImages derives the four slots from them, and Paint lays the
 * slots out from the animation value status (0 to 100). Mouse drags and clicks set status directly
 * or start the timer, which steps status toward target and then settles the index. Images come in
 * by AddImage or by dropping files or images from another carousel, and a vertical drag takes one
 * out. The context menu acts on the center image.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Diagnostics;
using Utils;
using CustomTools;

namespace SurferBuddy
{
    public partial class CarouselControl : UserControl
    {
        /// <summary>
        /// Smallest horizontal inset on each side of a drawn image; Paint uses a larger one on wide
        /// controls.
        /// </summary>
        private int margin = 15;
        /// <summary>
        /// The image left of leftImage; it sits off-screen at status 0 and slides into the left
        /// slot as status rises to 100.
        /// </summary>
        private GalleryImage benchImage;
        private GalleryImage leftImage;
        private GalleryImage centerImage;
        private GalleryImage rightImage;

        /// <summary>
        /// Animation progress from 0 to 100. At 100 with index i the layout equals status 0 with
        /// index i-1, which is why a finished move to the left decrements the index and resets
        /// status to 0.
        /// </summary>
        private float status;
        
        /// <summary>
        /// Value the timer moves status toward: 100 for a move to the left, 0 for a move to the
        /// right.
        /// </summary>
        private float target;
        private List<GalleryImage> listGallery;
        private int currentIndex;
        /// <summary>
        /// Only a true value makes the finished animation step currentIndex back by one.
        /// </summary>
        private bool direction; // to the left: true, to the right: false

        /// <summary>
        /// False once a leftward drag has already advanced currentIndex by one, so status is
        /// measured from the new index and any reversal must decrement it again.
        /// </summary>
        private bool isLeft = true;

        /// <summary>
        /// Where the left button went down; an X of 0 marks that no press is pending, so a press at
        /// the very left edge is ignored.
        /// </summary>
        private Point pDown;

        /// <summary>
        /// Called with the center image's part number (menu item or double-click); OpenFile is
        /// called with its file path.
        /// </summary>
        public stringDelegate SelectPart;
        public stringDelegate OpenFile;

        FileTool fileTool;

        /// <summary>
        /// Image being dragged out of this carousel, or the image offered by an incoming drag; the
        /// ghost preview and the drop both use it.
        /// </summary>
        private GalleryImage dragImage;
        /// <summary>
        /// Last pointer position during a drag, in client coordinates; it places the ghost and
        /// chooses the swap target on drop.
        /// </summary>
        private Point dragPos;
        private bool isDraggingOver;

        public CarouselControl()
        {
            InitializeComponent();

            this.Dock = DockStyle.Fill;
            this.BackColor = System.Drawing.Color.Black;
            this.timer1.Interval = 1;
            this.ForeColor = System.Drawing.Color.White;

            listGallery = new List<GalleryImage>();

            currentIndex = 0;

            // With the list still empty this only clears the four slots.
            refreshImages();
            
            status = 0;
            target = 0;
            pDown = new Point();
            

            fileTool = new FileTool();
        }

        /// <summary>
        /// Rebuilds the slots from currentIndex, first clamping it into the list, so each slot is
        /// null where no neighbor exists. Example with 5 images and index 1: bench is null, left is
        /// image 0, center is image 1, right is image 2. When the list is empty it returns before
        /// clamping, so currentIndex can stay at -1.
        /// </summary>
        private void refreshImages()
        {
            benchImage = leftImage = centerImage = rightImage = null;
            if (listGallery.Count == 0) return;
            currentIndex = roundedIndex(currentIndex);
            if (currentIndex >= 2) benchImage = listGallery[roundedIndex(currentIndex - 2)];
            if (currentIndex >= 1) leftImage = listGallery[roundedIndex(currentIndex - 1)];

            centerImage = listGallery[roundedIndex(currentIndex)];
            if (currentIndex + 1 < listGallery.Count) rightImage = listGallery[roundedIndex(currentIndex + 1)];

        }

        /// <summary>
        /// Clamps an index to 0 through Count-1; it is only called once the list is known to be
        /// non-empty.
        /// </summary>
        private int roundedIndex(int i)
        {
            if (i < 0) return 0;
            if (i >= listGallery.Count) return listGallery.Count - 1;
            return i;
        }
        
        /// <summary>
        /// Moves status 10 points per tick toward target, clamped so it lands exactly on it.
        /// Example from 37 toward 100: 47, 57, …, 97, then 100, and the next tick finishes the
        /// move.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            int originSpeed = 10;
            // stop
            if (status == target)
            {
                // stop timer
                timer1.Stop();
                // Double buffering is needed only while frames animate; it is switched back on by
                // the next move or drag.
                DoubleBuffered = false;
                // counting current image index
                if (direction) currentIndex--;
                // refresh
                refreshImages();
                // Reset after the index step so the layout stays unchanged, and the next gesture
                // starts fresh.
                status = 0;
                isLeft = true;
                return;
            }
            else if (status < target)
            {
                status += originSpeed;
                if (status > target) status = target;
            }
            else
            {
                status -= originSpeed;
                if (status < target) status = target;
            }

            Invalidate();
        }

        /// <summary>
        /// Starts the animation that slides the left image into the center. It does nothing without
        /// a left image. An animation already running is settled first, so its own index step is
        /// not lost.
        /// </summary>
        private void LeftToCenter()
        {
            if (currentIndex - 1 < 0) return;
            if (timer1.Enabled)
            {
                timer1.Stop();
                // Only a running move to the left still owes its step back; a move to the right
                // advanced the index when it started.
                if (direction) currentIndex--;
                refreshImages();
                status = 0;
            }

            direction = true;
            target = 100;

            DoubleBuffered = true;
            timer1.Start();
        }

        /// <summary>
        /// Slides the right image into the center. When a drag has not yet advanced the index
        /// (isLeft true), it advances it here and then animates status down to 0, so the index
        /// change happens at the start rather than the end.
        /// </summary>
        private void RightToCenter()
        {
            // With the index not yet advanced there must be a next image; after a drag has
            // advanced it there is no check.
            if ((isLeft && currentIndex >= listGallery.Count) || (isLeft && (currentIndex + 1 >= listGallery.Count))) return;
            if (timer1.Enabled)
            {
                timer1.Stop();
            }

            if (isLeft)
            {
                currentIndex++;
                refreshImages();
            }

            direction = false;
            target = 0;

            DoubleBuffered = true;
            timer1.Start();
        }

        /// <summary>
        /// Right clicks are left to MouseUp for the context menu; any other button records the
        /// press and clears a pending advance.
        /// </summary>
        private void CarouselControl_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
                return;

            pDown = e.Location;
            isLeft = true;

        }

        /// <summary>
        /// Right button: the menu opens only inside the middle half of the control on both axes.
        /// Left button: a horizontal drag completes in its direction, and a click without movement
        /// in an outer quarter steps once toward that side.
        /// </summary>
        private void CarouselControl_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                if (e.X > Width / 4 && e.X < (Width / 4) * 3 && e.Y > Height / 4 && e.Y < (Height / 4) * 3)
                {
                    contextMenuStrip1.Show(this, e.Location);
                }
                return;
            }
            // A drag already handed to drag-and-drop clears pDown, so its release does nothing
            // here.
            if (pDown.X == 0) return;
            if (pDown.X < e.X)
            {
                LeftToCenter();
            }
            else if (pDown.X > e.X)
            {
                RightToCenter();
            }
            else if (e.X < Width / 4)
            {
                // Starts the slide from the resting layout so a click animates the full step.
                status = 0;
                LeftToCenter();
            }
            else if (e.X > (Width / 4) * 3)
            {
                // Setting 100 before RightToCenter advances the index keeps the picture unchanged
                // (status 100 at index i+1 equals status 0 at index i), so the animation runs
                // smoothly from 100 down to 0.
                status = 100;
                RightToCenter();
            }
            
            pDown.X = 0;          
        }
       
        /// <summary>
        /// While the left button is held, a vertical move of over 100 pixels turns the press into a
        /// drag-and-drop of one image. Otherwise the horizontal offset sets status so the carousel
        /// follows the pointer.
        /// </summary>
        private void CarouselControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Left) return;
            if (pDown.X == 0) return;

            if (Math.Abs(pDown.Y - e.Y) > 100)
            {
                // Undo the index advance made by an earlier leftward drag so the slots match what
                // the press point refers to.
                if (!isLeft)
                {
                    currentIndex--;
                    refreshImages();
                }

                if (pDown.X < Width / 4)
                {
                    dragImage = leftImage;
                }
                else if (pDown.X > (Width / 4) * 3)
                {
                    dragImage = rightImage;
                }
                else
                {
                    dragImage = centerImage;
                }
                if (dragImage != null)
                {
                    // The control itself is the drag data; a receiving carousel reads it by type
                    // and asks it for dragImage.
                    DoDragDrop(this, DragDropEffects.Move);
                }
                pDown.X = 0;
                return;
            } 
            // A rightward drag is ignored at the first image, where no left image exists.
            if (e.X > pDown.X && currentIndex > 0)
            {
                if (!isLeft)
                {
                    currentIndex--;
                    refreshImages();
                }

                // Integer arithmetic: on an 800-pixel-wide control a 200-pixel drag gives 25.
                status = (e.X - pDown.X) * 100 / Width;
                isLeft = true;
            }
            else if (e.X < pDown.X)
            {
                // Before advancing there must be a next image; once advanced, the index is already
                // the new center.
                if ((isLeft && currentIndex + 1 < listGallery.Count) || (!isLeft && currentIndex < listGallery.Count))
                {
                    if (isLeft)
                    {
                        currentIndex++;
                        refreshImages();
                    }
                    // On an 800-pixel-wide control a 200-pixel leftward drag gives 100 - 25 = 75,
                    // i.e. three quarters of the way back to the resting layout at the new index.
                    status = 100 - (pDown.X - e.X) * 100 / Width;
                    isLeft = false;
                }
            }
            
            DoubleBuffered = true;
            Invalidate();
        }

        public GalleryImage GetCurrentImage()
        {
            if (listGallery.Count == 0) return null;
            return listGallery[currentIndex]; 
        }

        /// <summary>
        /// The previous image takes the center. Removing the first image makes the index -1, which
        /// refreshImages clamps to 0, and removing the last image leaves it at -1 until AddImage
        /// resets it.
        /// </summary>
        public void RemoveCurrentImage()
        {
            if (listGallery.Count == 0) return;
            listGallery.RemoveAt(currentIndex);
            currentIndex--;
            refreshImages();
            status = 0;
            Invalidate();
        }

        public GalleryImage GetDraggingImage()
        {
            return dragImage; 
        }

        /// <summary>
        /// Removes the image this carousel handed out by drag; another carousel calls it when an
        /// Alt-drop moves the image.
        /// </summary>
        public void RemoveDraggingImage()
        {
            if (dragImage == null) return;
            // Removing the left image shifts every later index down by one, so the index follows
            // to keep the same center image.
            if (dragImage == leftImage)
            {
                currentIndex--;
            }
            listGallery.Remove(dragImage);
            refreshImages();
            Invalidate();
        }

        /// <summary>
        /// Inserts at the center position, so the new image becomes the center and the old center
        /// moves to the right.
        /// </summary>
        public void AddImage(GalleryImage galleryImage)
        {
            // After the last image is removed, currentIndex can be -1, which would make Insert
            // throw.
            if(currentIndex < 0) currentIndex = 0;
            listGallery.Insert(currentIndex, galleryImage);
            refreshImages();
            status = 0;
            Invalidate();
        }

        /// <summary>
        /// Loads an image from disk and adds it at the center. Any load error is swallowed, so an
        /// unreadable file is skipped without notice.
        /// </summary>
        public void AddImage(string path, string part = "", string desc = "")
        {
            try
            {
                foreach(GalleryImage g in listGallery)
                {
                    // Paths are compared as exact strings, so the same file spelled differently is
                    // added twice.
                    if (g.FilePath == path) return;
                }
                Image image = Image.FromFile(path);
                AddImage(new GalleryImage(image, path, part, desc));
            }
            catch { }
        }

        /// <summary>
        /// Each slot's rectangle is interpolated by status: the left slot grows from a quarter-size
        /// tile to the center size while the center shrinks to a tile, and bench and right slide by
        /// one quarter of the width.
        /// </summary>
        private void CarouselControl_Paint(object sender, PaintEventArgs e)
        {
            // Slots are rebuilt on every paint so they always follow the current list and index.
            refreshImages();
            Graphics g = e.Graphics;

            // Example for an 800x400 control at status 50: width 200, bench x -100, left x 100 w
            // 300, center x 400 w 300, right x 700 w 200.
            int width = Width / 4;
            int height = Height / 4;
            int centerY = (Height / 2);
            float imageRatio = status / 100;

            // bench
            float x1 = -width + (width * imageRatio);
            float w1 = width;
            float h1 = height;
            float y1 = centerY - (h1 / 2);

            // left
            float x2 = x1 + w1 ;
            float w2 = width + (width * imageRatio);
            float h2 = height + (height * imageRatio);
            float y2 = centerY - (h2 / 2);

            // center
            float x3 = x2 + w2;
            // Left and center widths always sum to three quarters of the control, so at status 100
            // the center shrinks to a tile and the right slot starts at the far edge.
            float w3 = (width * 3) - w2;
            float h3 = (height * 3) - h2;
            float y3 = centerY - (h3 / 2);

            // right
            float x4 = x3 + w3;
            float w4 = width;
            float h4 = height;
            float y4 = centerY - (h4 / 2);
            // Wide controls get wider side insets: 800x450 gives (800 - 450) / 12 = 29, while a
            // square control uses the minimum of 15.
            int thisMargin = Math.Max((Width - Height) / 12, margin);

            if (benchImage != null)
                drawImage(g, benchImage, x1, y1, w1, h1, thisMargin);

            if (leftImage != null)
                drawImage(g, leftImage, x2, y2, w2, h2, thisMargin);

            if (centerImage != null)
                drawImage(g, centerImage, x3, y3, w3, h3, thisMargin);

            if (rightImage != null)
                drawImage(g, rightImage, x4, y4, w4, h4, thisMargin);

            // The dragged image follows the pointer as a 100x100 ghost at 70 percent opacity,
            // centered on dragPos.
            if(dragImage != null && isDraggingOver)
                using (Image fadedImage = SetImageOpacity(dragImage.Image, 0.7))
                    g.DrawImage(fadedImage, dragPos.X - 50, dragPos.Y - 50, 100, 100);
        }

        private void sendImageToUSBToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listGallery.Count == 0) return;
            copyFileToFirstUSBDrive(listGallery[currentIndex].FilePath);
        }

        private void openFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listGallery.Count == 0) return;
            // Mono's shell start never reaches xdg-open, so there it is called.
            string folder = Path.GetDirectoryName(listGallery[currentIndex].FilePath);
            if (Type.GetType("Mono.Runtime") != null) Process.Start("xdg-open", "\"" + folder + "\"");
            else Process.Start(folder);
        }

        /// <summary>
        /// Part navigation is skipped for images added without a part number.
        /// </summary>
        private void navigateToPartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listGallery.Count == 0) return;
            if (listGallery[currentIndex].PartNumber == "") return;
            SelectPart?.Invoke(listGallery[currentIndex].PartNumber);
        }

        private void openInQuickViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listGallery.Count == 0) return;
            OpenFile?.Invoke(listGallery[currentIndex].FilePath);
        }

        private void CarouselControl_SizeChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        private void CarouselControl_DragEnter(object sender, DragEventArgs e)
        {
            DoubleBuffered = true;
            e.Effect = DragDropEffects.All;
            var sourceCarousel = (CarouselControl)e.Data.GetData(typeof(CarouselControl));
            var fileDrops = (string[])e.Data.GetData(DataFormats.FileDrop);
            // Only this carousel's own drag keeps its image: anything else starts with none, so
            // a file that is not an image cannot drop an earlier image again.
            if (sourceCarousel != this) dragImage = null;
            // Another carousel's drag supplies its image; otherwise a single file with an image
            // extension is loaded, and several files are refused.
            if (sourceCarousel != null)
            {
                dragImage = sourceCarousel.GetDraggingImage();
            }
            else if (fileDrops != null && fileDrops.Length == 1)
            {
                var imageExtensions = new string[] { ".jpg", ".jpeg", ".png", ".gif", ".tiff", ".bmp", ".svg" };
                string file = fileDrops[0];

                // The extension is compared lower-cased, so .JPG is accepted too. A file the loader
                // cannot read (an svg among them) is refused like any other.
                if (imageExtensions.Contains(Path.GetExtension(file).ToLowerInvariant()))
                {
                    try
                    {
                        dragImage = new GalleryImage(Image.FromFile(file), file);
                    }
                    catch { }
                }
            }

            if (dragImage != null)
            {
                DoubleBuffered = true;
                // Clears any half-finished drag offset so the drop target is judged against the
                // resting layout.
                if (!isLeft)
                {
                    refreshImages();
                    status = 0;
                }
            }
            if (dragImage == null)
            {
                // Refusing the effect shows the no-drop cursor, but isDraggingOver is still set
                // below.
                e.Effect = DragDropEffects.None;
            }
            isDraggingOver = true;
        }

        /// <summary>
        /// A drop from elsewhere inserts the image at the center. A drop of this carousel's own
        /// image swaps it with the slot under the pointer: left or right quarter when that neighbor
        /// exists, otherwise the center. Example: dragging the right image (index i+1) onto the
        /// left quarter swaps indices i+1 and i-1.
        /// </summary>
        private void CarouselControl_DragDrop(object sender, DragEventArgs e)
        {
            if (dragImage == null) return;

            var sourceCarousel = (CarouselControl)e.Data.GetData(typeof(CarouselControl));
            if (sourceCarousel != this)
            {
                AddImage(dragImage);
            }
            else
            {
                int draggingIndex = listGallery.IndexOf(dragImage);
                int targetIndex = currentIndex;
                if (leftImage != null && dragPos.X < Width / 4)
                {
                    targetIndex = currentIndex - 1;
                }
                else if (rightImage != null && dragPos.X > Width / 4 * 3)
                {
                    targetIndex = currentIndex + 1;
                }

                if (draggingIndex != targetIndex)
                {
                    GalleryImage temp = listGallery[draggingIndex];
                    listGallery[draggingIndex] = listGallery[targetIndex];
                    listGallery[targetIndex] = temp;
                }                
            }
            isDraggingOver = false;
            Invalidate();

            // With Alt held the image is moved, so another source carousel drops its copy. A swap
            // within this carousel already moved it, and file drops have no source, so nothing is
            // removed then.
            if (sourceCarousel != this && ModifierKeys.HasFlag(Keys.Alt))
            {
                sourceCarousel?.RemoveDraggingImage();
            }
        }
         
        /// <summary>
        /// Only records the position and repaints; the ghost is drawn in Paint.
        /// </summary>
        private void CarouselControl_DragOver(object sender, DragEventArgs e)
        {
            dragPos = PointToClient(new Point(e.X, e.Y));
            Invalidate();
        }

        private void CarouselControl_DragLeave(object sender, EventArgs e)
        {
            isDraggingOver = false;
            Invalidate();
        }

        /// <summary>
        /// Copies one file to the root of the first ready removable drive, or to a folder the user
        /// picks when none is found; an empty path from a cancelled dialog copies nothing.
        /// </summary>
        public void copyFileToFirstUSBDrive(string FullFileNameToCopy)
        {
            var fileName = Path.GetFileName(FullFileNameToCopy);

            var removableDrives = System.IO.DriveInfo.GetDrives().Where(drive => drive.IsReady && drive.DriveType == DriveType.Removable);

            string driveRootFullPath;
            if (removableDrives.Count() == 0)
            {
                MessageBox.Show("No USB Jump Drive Found, please browse and select");
                driveRootFullPath = GetSaveFolderPath();
            }
            else
            {
                driveRootFullPath = removableDrives.ElementAt(0).RootDirectory.ToString();
            }
            
            if (driveRootFullPath != "") fileTool.ShellCopyAll(FullFileNameToCopy, driveRootFullPath + "/" + fileName);
        }

        private void removeImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RemoveCurrentImage();
        }

        private void removeAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            listGallery.Clear();
            currentIndex = 0;
            refreshImages();
            Invalidate();
        }

        /// <summary>
        /// Double-clicking inside the middle half of the control on both axes navigates to the
        /// center image's part, as the menu item does.
        /// </summary>
        private void CarouselControl_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Left) return;
            if (e.Location.X < Width / 4 || e.Location.X > (Width / 4) * 3 || e.Location.Y < Height / 4 || e.Location.Y > (Height / 4) * 3)
            {
                return;
            }

            if (listGallery.Count == 0) return;
            if (listGallery[currentIndex].PartNumber == "") return;
            SelectPart?.Invoke(listGallery[currentIndex].PartNumber);
        }

        /// <summary>
        /// Zips every gallery file into images.zip in the working directory, copies that archive to
        /// the drive, then deletes the local copy.
        /// </summary>
        private void sendAllToUSBToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<FileInfo> files = new List<FileInfo>();
            foreach (var galleryImage in listGallery)
            {

                files.Add(new FileInfo(galleryImage.FilePath));
            }
            fileTool.ZipFiles(files.ToArray(), "images.zip");
            copyFileToFirstUSBDrive("images.zip");
            File.Delete("images.zip");
        }

        /// <summary>
        /// Draws the image inset by margin on both sides at full height, with its file name
        /// centered 10 pixels above and, when a part number exists, the part and description
        /// centered 10 pixels below in a 12-point font.
        /// </summary>
        private void drawImage(Graphics g, GalleryImage image, float x, float y, float width, float height, float margin)
        {
            string filename = Path.GetFileName(image.FilePath);
            g.DrawImage(image.Image, x + margin, y, width - margin - margin, height);
            SizeF textSize = g.MeasureString(filename, Font);
            float textx = x + margin + ((width - margin - margin - textSize.Width) / 2);
            float texty = y - textSize.Height - 10;
            g.DrawString(filename, this.Font, Brushes.Gray, textx, texty);

            if (image.PartNumber != "")
            {
                filename = image.PartNumber;
                if (image.Description != "")
                {
                    filename += " : " + image.Description;
                }
                Font newFont = new Font(Font.FontFamily, 12);
                textSize = g.MeasureString(filename, newFont);
                textx = x + margin + ((width - margin - margin - textSize.Width) / 2);
                texty = y + height + 10;
                g.DrawString(filename, newFont, Brushes.Gray, textx, texty);
                newFont.Dispose();
            }
        }

        /// <summary>
        /// Returns the chosen folder, or an empty string when the dialog is cancelled, which
        /// callers treat as "do not copy".
        /// </summary>
        public string GetSaveFolderPath()
        {
            using FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.Description = "Please select another path";
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                return folderBrowserDialog.SelectedPath;
            }
            return string.Empty;
        }
        /// <summary>
        /// Returns a new bitmap whose alpha is scaled by opacity through the color matrix entry
        /// Matrix33; the caller owns and disposes it. On any error it shows the message and returns
        /// null.
        /// </summary>
        public System.Drawing.Image SetImageOpacity(System.Drawing.Image image, double opacity)
        {
            try
            {
                //create a Bitmap the size of the image provided  
                System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(image.Width, image.Height);

                //create a graphics object from the image  
                using (System.Drawing.Graphics gfx = System.Drawing.Graphics.FromImage(bmp))
                {

                    //create a color matrix object  
                    System.Drawing.Imaging.ColorMatrix matrix = new System.Drawing.Imaging.ColorMatrix();

                    //set the opacity  
                    matrix.Matrix33 = (float)opacity;

                    //create image attributes  
                    System.Drawing.Imaging.ImageAttributes attributes = new System.Drawing.Imaging.ImageAttributes();

                    //set the color(opacity) of the image  
                    attributes.SetColorMatrix(matrix, System.Drawing.Imaging.ColorMatrixFlag.Default, System.Drawing.Imaging.ColorAdjustType.Bitmap);

                    //now draw the image  
                    gfx.DrawImage(image, new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height), 0, 0, image.Width, image.Height, System.Drawing.GraphicsUnit.Pixel, attributes);
                    attributes.Dispose();
                }
                return bmp;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Signature shared by SelectPart and OpenFile; the argument is a part number or a file
        /// path.
        /// </summary>
        public delegate void stringDelegate(string part);
    }

    /// <summary>
    /// One gallery entry: the loaded image plus its source path, part number and description, where
    /// an empty string means none.
    /// </summary>
    public class GalleryImage
    { 
        public Image Image;
        public string FilePath;
        public string PartNumber;
        public string Description;

        public GalleryImage(Image image, string file, string part = "", string desc = "")
        {
            Image = image;
            FilePath = file;
            PartNumber = part;
            Description = desc;
        }

        /// <summary>
        /// Loads the image itself, so a missing or unreadable file throws from the constructor.
        /// </summary>
        public GalleryImage(string file, string part, string desc = "")
        {
            Image = Image.FromFile(file);
            FilePath = file;
            PartNumber = part;
            Description = desc;
        }

    }

}
