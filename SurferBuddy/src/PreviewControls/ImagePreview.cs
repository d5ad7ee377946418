using System.Windows.Forms;
using System.Security.Permissions;
using SurferBuddy.Interfaces;

namespace SurferBuddy.PreviewControls
{
    public class ImagePreview : PictureBox, IPreview
    {
        public ImagePreview()
            : base()
        {
            // Zoom fits the image to the control while keeping its aspect ratio.
            SizeMode = PictureBoxSizeMode.Zoom;
        }

        #region IPreview Members

        public void Preview(string path)
        {
            // Image.FromFile keeps the file locked for as long as the image is in use, so the image
            // shown before is disposed once the new one is in.
            var previous = Image;
            Image = System.Drawing.Image.FromFile(path);
            previous?.Dispose();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            var image = Image;
            base.Dispose(disposing);
            // The image was loaded here, so it goes with the control and lets its file go.
            if (disposing) image?.Dispose();
        }
    }
}
