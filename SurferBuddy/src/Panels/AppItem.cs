/*
 * One row in an application list: a name label, a text box that shows either the program path or
 * the web URL of the bound AppItemObject, and buttons to launch, show the URL or delete.
 * WebURLIsBeingShown decides which of the two the box shows, and every text change writes the box
 * back into that field of setting, so the host's object is edited in place. Launching needs two
 * clicks on the execute button within 700 ms, and host actions go through the delegate fields.
 * SetSetting must come before any handler runs, as they all read setting.
 */
using System;
using System.Diagnostics;
using System.IO;
using SurferBuddy.Interfaces;
using System.Windows.Forms;

namespace SurferBuddy.Panels
{
    public class AppItem : UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.Button buttonExecute;
        public System.Windows.Forms.Button btnDelete;
        public System.Windows.Forms.Button buttonGOTOURL;
        public System.Windows.Forms.Label LabelApplicationName;
        public System.Windows.Forms.TextBox textBoxEXELocation;

        public AppItemObject setting { get; set; }
        private string URL => setting.url;
        public string ApplicationPath => setting.path;
        /// <summary>
        /// Starts at construction time, so a first click within 700 ms of creating the row already
        /// launches.
        /// </summary>
        private DateTime lastEXEClick = DateTime.Now;
        private DateTime lastWEBClick = DateTime.Now;
        private bool chooseFolder = false;
        /// <summary>
        /// True when the box holds the URL; it also chooses which setting field edits go into.
        /// </summary>
        public bool WebURLIsBeingShown = false;

        public AppItem()
        {
            InitializeComponent();
        }

        public void SetSetting(AppItemObject obj)
        {
            // setting is assigned before the box text changes, because that change raises
            // TextChanged, which writes into setting.
            setting = obj;
            LabelApplicationName.Text = obj.label;
            textBoxEXELocation.Text = obj.path;
            buttonExecute.Image = GetIconWithPath(obj.path);
        }

        public System.Drawing.Image GetIconWithPath(string path)
        {
            if (File.Exists(path))
            {
                return System.Drawing.Icon.ExtractAssociatedIcon(path).ToBitmap();
            }
            else if (Directory.Exists(path))
            {
                return Properties.Resources.open_32x32;
            }
            return Properties.Resources.warning_32x32;
        }

        public string GetFileDescription(string path)
        {
            // Uses the file's version description, or else its name without extension: tool.exe
            // with no description gives "tool".
            var versionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(path);
            if (!string.IsNullOrEmpty(versionInfo.FileDescription))
            {
                return versionInfo.FileDescription;
            }
            return Path.GetFileNameWithoutExtension(path);
        }

        private void buttonGOTOURL_Click(object sender, EventArgs e)
        {
            WebURLIsBeingShown = true;
            textBoxEXELocation.Text = URL;
            lastWEBClick = DateTime.Now;
        }

        /// <summary>
        /// MouseDown runs before Click: a left press shows the path, and any other button shows the
        /// URL.
        /// </summary>
        private void buttonExecute_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                WebURLIsBeingShown = false;
                textBoxEXELocation.Text = ApplicationPath;
            }
            else
            {
                WebURLIsBeingShown = true;
                textBoxEXELocation.Text = URL;
            }
        }

        /// <summary>
        /// Hooks set by the host; while a hook is null, the matching action does nothing.
        /// </summary>
        public delegate void stringDelegate(string command);
        public stringDelegate OpenWebBrowserWithURL;
        private void buttonGOTOURL_MouseDown(object sender, MouseEventArgs e)
        {
            // Right-clicking the URL button opens the URL; a left click only shows it.
            if(e.Button == MouseButtons.Right)
            {
                if (OpenWebBrowserWithURL == null) return;
                OpenWebBrowserWithURL(setting.url);
            }
        }

        private void textBoxEXELocation_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (WebURLIsBeingShown)
            {
                if (OpenWebBrowserWithURL == null) return;
                OpenWebBrowserWithURL(URL);
            }
            else
            {
                var openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
                if (!string.IsNullOrEmpty(textBoxEXELocation.Text))
                {
                    try
                    {
                        // When GetDirectoryName cannot handle the text, the error is ignored and
                        // the dialog opens at its default folder.
                        var path = Path.GetDirectoryName(textBoxEXELocation.Text);
                        openFileDialog1.InitialDirectory = path;
                    }
                    catch (Exception ex) { }
                }
                if (DialogResult.OK == openFileDialog1.ShowDialog())
                {
                    // Setting the box text afterwards fires TextChanged, which stores the same
                    // path again and refreshes the icon.
                    setting.path = openFileDialog1.FileName;
                    setting.key = Path.GetFileNameWithoutExtension(setting.path);
                    setting.label = GetFileDescription(setting.path);
                    textBoxEXELocation.Text = setting.path;
                    LabelApplicationName.Text = setting.label;
                    buttonExecute.Image = GetIconWithPath(setting.path);
                }
            }
        }

        public stringDelegate OnDeleteItem;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonExecute = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.buttonGOTOURL = new System.Windows.Forms.Button();
            this.LabelApplicationName = new System.Windows.Forms.Label();
            this.textBoxEXELocation = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // buttonExecute
            // 
            this.buttonExecute.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonExecute.Location = new System.Drawing.Point(224, 3);
            this.buttonExecute.MaximumSize = new System.Drawing.Size(55, 48);
            this.buttonExecute.MinimumSize = new System.Drawing.Size(55, 48);
            this.buttonExecute.Name = "buttonExecute";
            this.buttonExecute.Size = new System.Drawing.Size(55, 48);
            this.buttonExecute.TabIndex = 60;
            this.buttonExecute.UseCompatibleTextRendering = true;
            this.buttonExecute.UseVisualStyleBackColor = true;
            this.buttonExecute.Click += new System.EventHandler(this.buttonExecute_Click);
            this.buttonExecute.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonExecute_MouseDown);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelete.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDelete.Image = global::SurferBuddy.Properties.Resources.recyclingbin_24x24;
            this.btnDelete.Location = new System.Drawing.Point(699, 3);
            this.btnDelete.MaximumSize = new System.Drawing.Size(55, 48);
            this.btnDelete.MinimumSize = new System.Drawing.Size(55, 48);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(55, 48);
            this.btnDelete.TabIndex = 58;
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // buttonGOTOURL
            // 
            this.buttonGOTOURL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonGOTOURL.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonGOTOURL.Image = global::SurferBuddy.Properties.Resources.download_32x32;
            this.buttonGOTOURL.Location = new System.Drawing.Point(642, 3);
            this.buttonGOTOURL.MaximumSize = new System.Drawing.Size(55, 48);
            this.buttonGOTOURL.MinimumSize = new System.Drawing.Size(55, 48);
            this.buttonGOTOURL.Name = "buttonGOTOURL";
            this.buttonGOTOURL.Size = new System.Drawing.Size(55, 48);
            this.buttonGOTOURL.TabIndex = 59;
            this.buttonGOTOURL.UseVisualStyleBackColor = true;
            this.buttonGOTOURL.Click += new System.EventHandler(this.buttonGOTOURL_Click);
            this.buttonGOTOURL.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonGOTOURL_MouseDown);
            // 
            // LabelApplicationName
            // 
            this.LabelApplicationName.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelApplicationName.Location = new System.Drawing.Point(3, 5);
            this.LabelApplicationName.Margin = new System.Windows.Forms.Padding(0);
            this.LabelApplicationName.MaximumSize = new System.Drawing.Size(240, 70);
            this.LabelApplicationName.MinimumSize = new System.Drawing.Size(143, 31);
            this.LabelApplicationName.Name = "LabelApplicationName";
            this.LabelApplicationName.Size = new System.Drawing.Size(218, 46);
            this.LabelApplicationName.TabIndex = 57;
            this.LabelApplicationName.Text = "Open SCAD";
            this.LabelApplicationName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LabelApplicationName.UseCompatibleTextRendering = true;
            // 
            // textBoxEXELocation
            // 
            this.textBoxEXELocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxEXELocation.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxEXELocation.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxEXELocation.Location = new System.Drawing.Point(285, 11);
            this.textBoxEXELocation.MinimumSize = new System.Drawing.Size(4, 36);
            this.textBoxEXELocation.Name = "textBoxEXELocation";
            this.textBoxEXELocation.Size = new System.Drawing.Size(354, 39);
            this.textBoxEXELocation.TabIndex = 56;
            this.textBoxEXELocation.Click += new System.EventHandler(this.textBoxEXELocation_TextChanged);
            this.textBoxEXELocation.TextChanged += new System.EventHandler(this.textBoxEXELocation_TextChanged);
            this.textBoxEXELocation.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.textBoxEXELocation_MouseDoubleClick);
            // 
            // AppItem
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.buttonExecute);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.buttonGOTOURL);
            this.Controls.Add(this.LabelApplicationName);
            this.Controls.Add(this.textBoxEXELocation);
            this.Name = "AppItem";
            this.Size = new System.Drawing.Size(761, 55);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Also wired to the box's Click, so clicking writes the current text back into setting;
        /// each keystroke is saved as well.
        /// </summary>
        private void textBoxEXELocation_TextChanged(object sender, EventArgs e)
        {
            if (WebURLIsBeingShown)
            {
                setting.url = textBoxEXELocation.Text;
            }
            else
            {
                setting.path = textBoxEXELocation.Text;
                ValidateExeLocation();
            }
        }

        private void ValidateExeLocation()
        {
            if (!WebURLIsBeingShown)
            {
                textBoxEXELocation.ForeColor = System.Drawing.Color.Black;
                // Shows the file's icon, a folder icon or a warning icon, so a bad path is visible
                // at once.
                buttonExecute.Image = GetIconWithPath(setting.path);
            }
        }

        private void buttonExecute_Click(object sender, EventArgs e)
        {
            WebURLIsBeingShown = false;
            textBoxEXELocation.Text = setting.path;
            var clicksDelay = DateTime.Now - lastEXEClick;
            var doubleClick = clicksDelay.TotalMilliseconds;
            // Clicks 300 ms apart give 300 < 700 and launch; a lone click only shows the path and
            // starts the timer.
            if (doubleClick < 700.0)
            {
                try
                {
                    if (File.Exists(textBoxEXELocation.Text))
                    {
                        // Any running process whose name matches the file name without extension
                        // blocks the launch, wherever that process was started from.
                        var procs = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(textBoxEXELocation.Text));
                        if (procs.Length > 0)
                        {
                            MessageBox.Show("An instance of the selected application is already running/starting up.  Please use that instance.");
                        }
                        else
                        {
                            Process.Start(textBoxEXELocation.Text);
                        }
                    }
                    else
                    {
                        MessageBox.Show("Invalid EXE path.  Please try again.");
                    }
                }
                catch (Exception ex)
                {
                    // Failures to start are only written to the trace output.
                    Trace.WriteLine(ex);
                }
            }
            lastEXEClick = DateTime.Now;
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (OnDeleteItem == null) return;
            // Passes setting.key, which the file picker sets to the chosen file's name without
            // extension.
            OnDeleteItem(setting.key);
        }

        #endregion
    }
}
