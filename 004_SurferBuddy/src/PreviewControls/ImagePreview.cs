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
            // Image.FromFile keeps the file locked for as long as the image is in use.
            Image = System.Drawing.Image.FromFile(path);
        }

        #endregion
    }
}
