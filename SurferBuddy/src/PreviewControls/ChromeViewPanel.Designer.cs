namespace SurferBuddy.PreviewControls
{
    partial class ChromeViewPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            this.CMSImabePreview = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemCloseAllImages = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.buttonBar = new System.Windows.Forms.Panel();
            this.btnOpenTab = new SurferBuddy.Controls.KButton();
            this.container = new System.Windows.Forms.Panel();
            this.btnAdd = new SurferBuddy.Controls.KButton();
            this.textBoxBookmarkSearch = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnClose = new SurferBuddy.Controls.KButton();
            this.bookMarkContainer = new System.Windows.Forms.Panel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.contextMenuStripOpenTabs = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.CMSImabePreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.buttonBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // CMSImabePreview
            // 
            this.CMSImabePreview.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CMSImabePreview.ImageScalingSize = new System.Drawing.Size(48, 48);
            this.CMSImabePreview.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemCloseAllImages});
            this.CMSImabePreview.Name = "CMSImabePreview";
            this.CMSImabePreview.Size = new System.Drawing.Size(302, 62);
            // 
            // toolStripMenuItemCloseAllImages
            // 
            this.toolStripMenuItemCloseAllImages.Image = global::SurferBuddy.Properties.Resources.btn_close_32x32;
            this.toolStripMenuItemCloseAllImages.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemCloseAllImages.Name = "toolStripMenuItemCloseAllImages";
            this.toolStripMenuItemCloseAllImages.Size = new System.Drawing.Size(301, 58);
            this.toolStripMenuItemCloseAllImages.Text = "Close All";
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.container);
            this.splitContainer.Panel1.Controls.Add(this.buttonBar);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.BackColor = System.Drawing.Color.White;
            this.splitContainer.Panel2.Controls.Add(this.textBoxBookmarkSearch);
            this.splitContainer.Panel2.Controls.Add(this.label1);
            this.splitContainer.Panel2.Controls.Add(this.btnClose);
            this.splitContainer.Panel2.Controls.Add(this.bookMarkContainer);
            this.splitContainer.Size = new System.Drawing.Size(1184, 670);
            this.splitContainer.SplitterDistance = 656;
            this.splitContainer.TabIndex = 2;
            // 
            // buttonBar
            // 
            this.buttonBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBar.BackColor = System.Drawing.SystemColors.Control;
            this.buttonBar.Controls.Add(this.btnOpenTab);
            this.buttonBar.Controls.Add(this.btnAdd);
            this.buttonBar.Location = new System.Drawing.Point(0, 0);
            this.buttonBar.Name = "buttonBar";
            this.buttonBar.Size = new System.Drawing.Size(653, 32);
            this.buttonBar.TabIndex = 1;
            // 
            // btnOpenTab
            // 
            this.btnOpenTab.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnOpenTab.FlatAppearance.BorderSize = 0;
            this.btnOpenTab.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOpenTab.Image = global::SurferBuddy.Properties.Resources.down;
            this.btnOpenTab.Location = new System.Drawing.Point(3, 1);
            this.btnOpenTab.Name = "btnOpenTab";
            this.btnOpenTab.Size = new System.Drawing.Size(28, 28);
            this.btnOpenTab.TabIndex = 0;
            this.btnOpenTab.TabStop = false;
            this.btnOpenTab.UseVisualStyleBackColor = true;
            this.btnOpenTab.Click += new System.EventHandler(this.btnOpenTab_Click);
            // 
            // container
            // 
            this.container.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.container.BackColor = System.Drawing.SystemColors.Control;
            this.container.Location = new System.Drawing.Point(3, 31);
            this.container.Name = "container";
            this.container.Size = new System.Drawing.Size(650, 635);
            this.container.TabIndex = 0;
            // 
            // btnAdd
            // 
            this.btnAdd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnAdd.FlatAppearance.BorderSize = 0;
            this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAdd.Image = global::SurferBuddy.Properties.Resources.plus_32;
            this.btnAdd.Location = new System.Drawing.Point(311, 3);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(28, 28);
            this.btnAdd.TabIndex = 0;
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // textBoxBookmarkSearch
            // 
            this.textBoxBookmarkSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxBookmarkSearch.Font = new System.Drawing.Font("Segoe UI", 14.14286F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxBookmarkSearch.Location = new System.Drawing.Point(10, 54);
            this.textBoxBookmarkSearch.Name = "textBoxBookmarkSearch";
            this.textBoxBookmarkSearch.Size = new System.Drawing.Size(511, 51);
            this.textBoxBookmarkSearch.TabIndex = 3;
            this.textBoxBookmarkSearch.TextChanged += new System.EventHandler(this.textBoxBookMarkSearch_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(153, 38);
            this.label1.TabIndex = 1;
            this.label1.Text = "Bookmarks";
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Image = global::SurferBuddy.Properties.Resources.close_16;
            this.btnClose.Location = new System.Drawing.Point(486, 8);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(35, 36);
            this.btnClose.TabIndex = 0;
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // bookMarkContainer
            // 
            this.bookMarkContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bookMarkContainer.AutoScroll = true;
            this.bookMarkContainer.BackColor = System.Drawing.SystemColors.Control;
            this.bookMarkContainer.Location = new System.Drawing.Point(3, 99);
            this.bookMarkContainer.Name = "bookMarkContainer";
            this.bookMarkContainer.Size = new System.Drawing.Size(518, 567);
            this.bookMarkContainer.TabIndex = 4;
            // 
            // toolTip
            // 
            this.toolTip.IsBalloon = true;
            // 
            // contextMenuStripOpenTabs
            // 
            this.contextMenuStripOpenTabs.ImageScalingSize = new System.Drawing.Size(28, 28);
            this.contextMenuStripOpenTabs.Name = "contextMenuStripOpenTabs";
            this.contextMenuStripOpenTabs.Size = new System.Drawing.Size(61, 4);
            // 
            // ChromeViewPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.splitContainer);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "ChromeViewPanel";
            this.Size = new System.Drawing.Size(1184, 670);
            this.VisibleChanged += new System.EventHandler(this.ChromeViewPanel_VisibleChanged);
            this.CMSImabePreview.ResumeLayout(false);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.buttonBar.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.ContextMenuStrip CMSImabePreview;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCloseAllImages;
        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.Label label1;
        private Controls.KButton btnClose;
        private System.Windows.Forms.TextBox textBoxBookmarkSearch;
        private System.Windows.Forms.Panel container;
        private System.Windows.Forms.Panel buttonBar;
        private System.Windows.Forms.Panel bookMarkContainer;
        private Controls.KButton btnAdd;
        private System.Windows.Forms.ToolTip toolTip;
        private Controls.KButton btnOpenTab;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripOpenTabs;
    }
}
