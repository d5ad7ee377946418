/*
 * Read-only rich text box that shows a whole file as plain cyan bold Courier New on black, with no
 * colouring.
 */
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using SurferBuddy.Interfaces;

namespace SurferBuddy.PreviewControls
{
    public class TextPreview : RichTextBox, IPreview
    {
        public TextPreview()
            : base()
        {
            Multiline = true;
            ReadOnly = true;
            BackColor = Color.Black;
            ForeColor = Color.Cyan;
            Font = new Font("Courier New",16, FontStyle.Bold);
        }

        #region IPreview Members

        public void Preview(string path)
        {
            StreamReader freader = new StreamReader(path);
            string Atext = freader.ReadToEnd();
            freader.Close();
            // Setting Text replaces whatever was shown before.
            Text = Atext;
        }

        #endregion
    }
}
