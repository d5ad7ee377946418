/*
 * Fills three text fields from the page heading and URL, and lists the downloaded images as
 * checked thumbnails. Create turns the part number into a folder name, writes the three fields as
 * an XML string array, copies the checked files into that folder and then closes with OK. When
 * validation fails, a message is shown and the form stays open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace SurferBuddy.Dialogs
{
    /// <summary>
    /// Makes a part in the component folder from a web page: the part number, description and URL
    /// go into the part folder's Properties file (read back by frmMain.DeSerializeArray), and the
    /// images downloaded into appDataPath\TempDownloads that stay checked are copied beside it.
    /// </summary>
    public class CreateWebPartForm : Form
    {
        private readonly TextBox textPartNumber = new TextBox { Name = "textPartNumber" };
        private readonly TextBox textDescription = new TextBox { Name = "textDescription" };
        private readonly TextBox textUrl = new TextBox { Name = "textUrl" };
        /// <summary>
        /// Each item's Tag holds the full path of its downloaded file, and its Text holds the file
        /// name.
        /// </summary>
        private readonly ListView listImages = new ListView { Name = "listImages", CheckBoxes = true };
        private readonly ImageList imageList = new ImageList { ImageSize = new Size(96, 96), ColorDepth = ColorDepth.Depth32Bit };

        public CreateWebPartForm(string heading, string url)
        {
            Text = "Create part from web page";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(640, 480);
            // Collapses every whitespace run to one space and trims, so "  Stepper\n  Motor "
            // becomes "Stepper Motor"; a null heading becomes empty. The same text seeds both the
            // part number and the description.
            heading = Regex.Replace(heading ?? "", @"\s+", " ").Trim();
            AddField("Part number", textPartNumber, heading, 10);
            AddField("Description", textDescription, heading, 40);
            AddField("URL", textUrl, url, 70);
            listImages.SetBounds(10, 100, 620, 330);
            listImages.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listImages.LargeImageList = imageList;
            Controls.Add(listImages);
            // The Create button has no DialogResult of its own, so Ok_Click decides whether the
            // form closes.
            Button ok = new Button { Name = "btnOK", Text = "Create", Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            ok.SetBounds(470, 442, 75, 28);
            ok.Click += Ok_Click;
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            cancel.SetBounds(555, 442, 75, 28);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
            LoadImages(frmMain.main.appDataPath + "\\TempDownloads");
        }

        private void AddField(string label, TextBox textBox, string text, int top)
        {
            Label caption = new Label { Text = label };
            caption.SetBounds(10, top + 3, 90, 20);
            textBox.SetBounds(100, top, 530, 24);
            textBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBox.Text = text;
            Controls.Add(caption);
            Controls.Add(textBox);
        }

        /// <summary>Lists the downloaded files that are images, all checked.</summary>
        private void LoadImages(string folder)
        {
            if (!Directory.Exists(folder)) return;
            // Files are taken in path order so the thumbnails keep a stable order.
            foreach (string file in Directory.GetFiles(folder).OrderBy(f => f))
            {
                try
                {
                    // Reading the bytes first leaves the file itself unlocked for the later copy,
                    // and the resized Bitmap is made while the source image is still alive.
                    using (Image image = Image.FromStream(new MemoryStream(File.ReadAllBytes(file))))
                    {
                        imageList.Images.Add(new Bitmap(image, imageList.ImageSize));
                    }
                }
                catch (ArgumentException)
                {
                    // Only ArgumentException, which Image.FromStream raises for data that is not
                    // an image, is skipped; other errors leave the method.
                    continue; // not an image (e.g. an error page saved by the download)
                }
                // This line is reached only after a thumbnail was added, so Count - 1 is its
                // index.
                listImages.Items.Add(new ListViewItem(Path.GetFileName(file), imageList.Images.Count - 1) { Tag = file, Checked = true });
            }
        }

        private void Ok_Click(object sender, EventArgs e)
        {
            string componentFolder = RegSettings.SurferBuddy["ComponentFolder"];
            // Invalid file name characters and path separators are each replaced by '_', so
            // "AB/12:3" becomes "AB_12_3".
            string partNumber = string.Join("_", textPartNumber.Text.Trim().Split(Path.GetInvalidFileNameChars().Concat(new[] { '\\', '/', ':' }).ToArray()));
            if (!Directory.Exists(componentFolder) || partNumber.Length == 0)
            {
                MessageBox.Show(partNumber.Length == 0 ? "Please enter a part number." : "Please choose the component folder under Settings first.", Text);
                return;
            }
            // An existing part folder is reused: Properties is rewritten and images with the same
            // name are overwritten.
            string partFolder = componentFolder + "\\" + partNumber;
            Directory.CreateDirectory(partFolder);
            // Order in the file: part number, description, URL.
            SerializeArray(partFolder + "\\Properties", new[] { partNumber, textDescription.Text, textUrl.Text });
            foreach (ListViewItem item in listImages.CheckedItems)
            {
                File.Copy((string)item.Tag, partFolder + "\\" + item.Text, true);
            }
            frmMain.main.TALK("Part created: " + partFolder);
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>The counterpart of frmMain.DeSerializeArray.</summary>
        private static void SerializeArray(string path, string[] values)
        {
            using (FileStream stream = File.Create(path))
            {
                new XmlSerializer(typeof(string[])).Serialize(stream, values);
            }
        }
    }
}
