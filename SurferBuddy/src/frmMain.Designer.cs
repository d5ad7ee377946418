namespace SurferBuddy
{
    partial class frmMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.componentFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.maxColumnWidthToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.NUDMaxColumnWidth = new System.Windows.Forms.NumericUpDown();
            this.languageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.lvFiles = new System.Windows.Forms.ListView();
            this.imageListFiles = new System.Windows.Forms.ImageList(this.components);
            this.cmsActions = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPreview = new System.Windows.Forms.TabPage();
            this.pnlPreview = new System.Windows.Forms.Panel();
            this.tabBrowser = new System.Windows.Forms.TabPage();
            this.tabPrintQue = new System.Windows.Forms.TabPage();
            this.tabGallery = new System.Windows.Forms.TabPage();
            this.tabQuickView = new System.Windows.Forms.TabPage();
            this.tabApps = new System.Windows.Forms.TabPage();
            ((System.ComponentModel.ISupportInitialize)(this.NUDMaxColumnWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPreview.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.settingsToolStripMenuItem,
            this.languageToolStripMenuItem,
            this.gitToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1200, 24);
            this.menuStrip1.TabIndex = 0;
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.componentFolderToolStripMenuItem,
            this.maxColumnWidthToolStripMenuItem,
            new System.Windows.Forms.ToolStripControlHost(this.NUDMaxColumnWidth)});
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Text = "Settings";
            // 
            // componentFolderToolStripMenuItem
            // 
            this.componentFolderToolStripMenuItem.Name = "componentFolderToolStripMenuItem";
            this.componentFolderToolStripMenuItem.Text = "Component folder...";
            this.componentFolderToolStripMenuItem.Click += new System.EventHandler(this.componentFolderToolStripMenuItem_Click);
            // 
            // maxColumnWidthToolStripMenuItem
            // 
            this.maxColumnWidthToolStripMenuItem.Enabled = false;
            this.maxColumnWidthToolStripMenuItem.Name = "maxColumnWidthToolStripMenuItem";
            this.maxColumnWidthToolStripMenuItem.Text = "Largest column width:";
            // 
            // NUDMaxColumnWidth
            // 
            this.NUDMaxColumnWidth.Maximum = new decimal(new int[] { 2000, 0, 0, 0 });
            this.NUDMaxColumnWidth.Minimum = new decimal(new int[] { 20, 0, 0, 0 });
            this.NUDMaxColumnWidth.Name = "NUDMaxColumnWidth";
            this.NUDMaxColumnWidth.Size = new System.Drawing.Size(80, 20);
            this.NUDMaxColumnWidth.Value = new decimal(new int[] { 250, 0, 0, 0 });
            // 
            // languageToolStripMenuItem
            // 
            this.languageToolStripMenuItem.Name = "languageToolStripMenuItem";
            this.languageToolStripMenuItem.Text = "Language";
            // 
            // gitToolStripMenuItem
            // 
            this.gitToolStripMenuItem.Name = "gitToolStripMenuItem";
            this.gitToolStripMenuItem.Text = "Git";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 778);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1200, 22);
            this.statusStrip1.TabIndex = 2;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Text = "Ready";
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.Icon = global::SurferBuddy.Properties.Resources.cabnet;
            this.notifyIcon1.Text = "SurferBuddy";
            this.notifyIcon1.Visible = true;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 24);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.lvFiles);
            this.splitContainer1.Panel2.Controls.Add(this.tabControl1);
            this.splitContainer1.Size = new System.Drawing.Size(1200, 754);
            this.splitContainer1.SplitterDistance = 360;
            this.splitContainer1.TabIndex = 1;
            // 
            // lvFiles
            // 
            this.lvFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvFiles.HideSelection = false;
            this.lvFiles.MultiSelect = false;
            this.lvFiles.Name = "lvFiles";
            this.lvFiles.SmallImageList = this.imageListFiles;
            this.lvFiles.TabIndex = 0;
            this.lvFiles.UseCompatibleStateImageBehavior = false;
            this.lvFiles.View = System.Windows.Forms.View.SmallIcon;
            this.lvFiles.DoubleClick += new System.EventHandler(this.lvFiles_DoubleClick);
            this.lvFiles.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lvFiles_MouseUp);
            // 
            // imageListFiles
            // 
            this.imageListFiles.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageListFiles.ImageSize = new System.Drawing.Size(16, 16);
            // 
            // cmsActions
            // 
            this.cmsActions.Name = "cmsActions";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPreview);
            this.tabControl1.Controls.Add(this.tabBrowser);
            this.tabControl1.Controls.Add(this.tabPrintQue);
            this.tabControl1.Controls.Add(this.tabGallery);
            this.tabControl1.Controls.Add(this.tabQuickView);
            this.tabControl1.Controls.Add(this.tabApps);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.TabIndex = 0;
            // 
            // tabPreview
            // 
            this.tabPreview.Controls.Add(this.pnlPreview);
            this.tabPreview.Name = "tabPreview";
            this.tabPreview.Text = "Preview";
            // 
            // pnlPreview
            // 
            this.pnlPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPreview.Name = "pnlPreview";
            // 
            // tabBrowser
            // 
            this.tabBrowser.Name = "tabBrowser";
            this.tabBrowser.Text = "Browser";
            // 
            // tabPrintQue
            // 
            this.tabPrintQue.Name = "tabPrintQue";
            this.tabPrintQue.Text = "Print queue";
            // 
            // tabGallery
            // 
            this.tabGallery.Name = "tabGallery";
            this.tabGallery.Text = "Gallery";
            // 
            // tabQuickView
            // 
            this.tabQuickView.Name = "tabQuickView";
            this.tabQuickView.Text = "Quick view";
            // 
            // tabApps
            // 
            this.tabApps.Name = "tabApps";
            this.tabApps.Text = "Apps";
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1200, 800);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmMain";
            this.Text = "SurferBuddy";
            ((System.ComponentModel.ISupportInitialize)(this.NUDMaxColumnWidth)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPreview.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem componentFolderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem maxColumnWidthToolStripMenuItem;
        public System.Windows.Forms.NumericUpDown NUDMaxColumnWidth;
        private System.Windows.Forms.ToolStripMenuItem languageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gitToolStripMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        public System.Windows.Forms.ListView lvFiles;
        private System.Windows.Forms.ImageList imageListFiles;
        private System.Windows.Forms.ContextMenuStrip cmsActions;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPreview;
        public System.Windows.Forms.Panel pnlPreview;
        private System.Windows.Forms.TabPage tabBrowser;
        private System.Windows.Forms.TabPage tabPrintQue;
        private System.Windows.Forms.TabPage tabGallery;
        private System.Windows.Forms.TabPage tabQuickView;
        private System.Windows.Forms.TabPage tabApps;
    }
}
