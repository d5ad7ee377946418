namespace SurferBuddy.Panels
{
    partial class PrintQuePanel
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintQuePanel));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.DGVParts2Order = new SurferBuddy.Controls.SuferbuffdyDataGrid();
            this.PartsToOrderToolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripDropDownButton13 = new System.Windows.Forms.ToolStripDropDownButton();
            this.openCSVParts2OrderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importAlibreBOMToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.importDIPBOMToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importSolidWorksBOMToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importSSBBOMToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newBOMListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbSaveCSVFilePurchasing = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator19 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton52 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton84 = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.TSMI3dPrinterList = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripButtonDecreement = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonIncreement = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton81 = new System.Windows.Forms.ToolStripButton();
            this.reloadButton = new System.Windows.Forms.ToolStripButton();
            this.tabControlParts = new System.Windows.Forms.TabControl();
            this.tabPageOrdered = new System.Windows.Forms.TabPage();
            this.DGVPartsOrdered = new SurferBuddy.Controls.SuferbuffdyDataGrid();
            this.CMPartsOrdered = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.TSMIMarkAsPurchased = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip10 = new System.Windows.Forms.ToolStrip();
            this.TSBSaveToPartsOrdered = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator25 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton23 = new System.Windows.Forms.ToolStripButton();
            this.reloadBtn2 = new System.Windows.Forms.ToolStripButton();
            this.tabPageReceived = new System.Windows.Forms.TabPage();
            this.DGVPartsReceived = new SurferBuddy.Controls.SuferbuffdyDataGrid();
            this.toolStrip11 = new System.Windows.Forms.ToolStrip();
            this.TSBSaveToPartsReceived = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator26 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton11 = new System.Windows.Forms.ToolStripButton();
            this.reloadPartsReceivedBtn = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DGVParts2Order)).BeginInit();
            this.PartsToOrderToolStrip.SuspendLayout();
            this.tabControlParts.SuspendLayout();
            this.tabPageOrdered.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DGVPartsOrdered)).BeginInit();
            this.CMPartsOrdered.SuspendLayout();
            this.toolStrip10.SuspendLayout();
            this.tabPageReceived.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DGVPartsReceived)).BeginInit();
            this.toolStrip11.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.DGVParts2Order);
            this.splitContainer2.Panel1.Controls.Add(this.PartsToOrderToolStrip);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.tabControlParts);
            this.splitContainer2.Size = new System.Drawing.Size(947, 557);
            this.splitContainer2.SplitterDistance = 264;
            this.splitContainer2.TabIndex = 68;
            // 
            // DGVParts2Order
            // 
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DGVParts2Order.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.DGVParts2Order.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.DGVParts2Order.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.DGVParts2Order.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DGVParts2Order.DataSourceCSVFile = "";
            this.DGVParts2Order.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DGVParts2Order.Location = new System.Drawing.Point(0, 37);
            this.DGVParts2Order.Name = "DGVParts2Order";
            this.DGVParts2Order.RowHeadersWidth = 62;
            this.DGVParts2Order.Size = new System.Drawing.Size(947, 227);
            this.DGVParts2Order.TabIndex = 67;
            this.DGVParts2Order.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.DGVParts_MouseDoubleClick);
            // 
            // PartsToOrderToolStrip
            // 
            this.PartsToOrderToolStrip.BackColor = System.Drawing.SystemColors.ControlLight;
            this.PartsToOrderToolStrip.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PartsToOrderToolStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.PartsToOrderToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButton13,
            this.tsbSaveCSVFilePurchasing,
            this.toolStripSeparator19,
            this.toolStripButton52,
            this.toolStripButton84,
            this.toolStripLabel1,
            this.TSMI3dPrinterList,
            this.toolStripButtonDecreement,
            this.toolStripButtonIncreement,
            this.toolStripButton81,
            this.reloadButton});
            this.PartsToOrderToolStrip.Location = new System.Drawing.Point(0, 0);
            this.PartsToOrderToolStrip.Name = "PartsToOrderToolStrip";
            this.PartsToOrderToolStrip.Padding = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.PartsToOrderToolStrip.Size = new System.Drawing.Size(947, 37);
            this.PartsToOrderToolStrip.TabIndex = 66;
            this.PartsToOrderToolStrip.Text = "toolStrip2";
            // 
            // toolStripDropDownButton13
            // 
            this.toolStripDropDownButton13.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownButton13.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openCSVParts2OrderToolStripMenuItem,
            this.importAlibreBOMToolStripMenuItem1,
            this.importDIPBOMToolStripMenuItem,
            this.importSolidWorksBOMToolStripMenuItem,
            this.importSSBBOMToolStripMenuItem,
            this.newBOMListToolStripMenuItem});
            this.toolStripDropDownButton13.Image = global::SurferBuddy.Properties.Resources.load_32x32;
            this.toolStripDropDownButton13.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton13.Name = "toolStripDropDownButton13";
            this.toolStripDropDownButton13.Size = new System.Drawing.Size(37, 28);
            this.toolStripDropDownButton13.Text = "toolStripDropDownButton13";
            // 
            // openCSVParts2OrderToolStripMenuItem
            // 
            this.openCSVParts2OrderToolStripMenuItem.Image = global::SurferBuddy.Properties.Resources.OpenCSVFiles;
            this.openCSVParts2OrderToolStripMenuItem.Name = "openCSVParts2OrderToolStripMenuItem";
            this.openCSVParts2OrderToolStripMenuItem.Size = new System.Drawing.Size(207, 30);
            this.openCSVParts2OrderToolStripMenuItem.Text = "Open CSV Parts 2 Order";
            // 
            // importAlibreBOMToolStripMenuItem1
            // 
            this.importAlibreBOMToolStripMenuItem1.Image = global::SurferBuddy.Properties.Resources.Alibre;
            this.importAlibreBOMToolStripMenuItem1.Name = "importAlibreBOMToolStripMenuItem1";
            this.importAlibreBOMToolStripMenuItem1.Size = new System.Drawing.Size(207, 30);
            this.importAlibreBOMToolStripMenuItem1.Text = "Import AlibreBOM";
            // 
            // importDIPBOMToolStripMenuItem
            // 
            this.importDIPBOMToolStripMenuItem.Image = global::SurferBuddy.Properties.Resources.Diptrace;
            this.importDIPBOMToolStripMenuItem.Name = "importDIPBOMToolStripMenuItem";
            this.importDIPBOMToolStripMenuItem.Size = new System.Drawing.Size(207, 30);
            this.importDIPBOMToolStripMenuItem.Text = "Import DIPBOM";
            // 
            // importSolidWorksBOMToolStripMenuItem
            // 
            this.importSolidWorksBOMToolStripMenuItem.Image = global::SurferBuddy.Properties.Resources.SolidWorks_24x24;
            this.importSolidWorksBOMToolStripMenuItem.Name = "importSolidWorksBOMToolStripMenuItem";
            this.importSolidWorksBOMToolStripMenuItem.Size = new System.Drawing.Size(207, 30);
            this.importSolidWorksBOMToolStripMenuItem.Text = "Import SolidWorksBOM";
            // 
            // importSSBBOMToolStripMenuItem
            // 
            this.importSSBBOMToolStripMenuItem.Image = global::SurferBuddy.Properties.Resources.GeLogo;
            this.importSSBBOMToolStripMenuItem.Name = "importSSBBOMToolStripMenuItem";
            this.importSSBBOMToolStripMenuItem.Size = new System.Drawing.Size(207, 30);
            this.importSSBBOMToolStripMenuItem.Text = "Import SSB BOM";
            // 
            // newBOMListToolStripMenuItem
            // 
            this.newBOMListToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("newBOMListToolStripMenuItem.Image")));
            this.newBOMListToolStripMenuItem.Name = "newBOMListToolStripMenuItem";
            this.newBOMListToolStripMenuItem.Size = new System.Drawing.Size(207, 30);
            this.newBOMListToolStripMenuItem.Text = "New BOM List";
            // 
            // tsbSaveCSVFilePurchasing
            // 
            this.tsbSaveCSVFilePurchasing.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSaveCSVFilePurchasing.Image = global::SurferBuddy.Properties.Resources.save_32x32;
            this.tsbSaveCSVFilePurchasing.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSaveCSVFilePurchasing.Name = "tsbSaveCSVFilePurchasing";
            this.tsbSaveCSVFilePurchasing.Size = new System.Drawing.Size(28, 28);
            this.tsbSaveCSVFilePurchasing.Text = "Save Data";
            this.tsbSaveCSVFilePurchasing.ToolTipText = "Save GRIDVIEW to Parts2Order.CSV";
            this.tsbSaveCSVFilePurchasing.Click += new System.EventHandler(this.tsbSaveCSVFilePurchasing_Click);
            // 
            // toolStripSeparator19
            // 
            this.toolStripSeparator19.Name = "toolStripSeparator19";
            this.toolStripSeparator19.Size = new System.Drawing.Size(6, 31);
            // 
            // toolStripButton52
            // 
            this.toolStripButton52.BackColor = System.Drawing.Color.Transparent;
            this.toolStripButton52.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton52.ForeColor = System.Drawing.Color.Blue;
            this.toolStripButton52.Image = global::SurferBuddy.Properties.Resources.addfoloder_32x32;
            this.toolStripButton52.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton52.Name = "toolStripButton52";
            this.toolStripButton52.Size = new System.Drawing.Size(28, 28);
            this.toolStripButton52.Text = "toolStripButton21";
            this.toolStripButton52.ToolTipText = "add current part to list";
            this.toolStripButton52.Click += new System.EventHandler(this.toolStripButton52_Click);
            // 
            // toolStripButton84
            // 
            this.toolStripButton84.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButton84.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton84.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton84.Name = "toolStripButton84";
            this.toolStripButton84.Size = new System.Drawing.Size(23, 28);
            this.toolStripButton84.Text = "Generate BOM Pick with Pictures";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripLabel1.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(0, 28);
            // 
            // TSMI3dPrinterList
            // 
            this.TSMI3dPrinterList.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.TSMI3dPrinterList.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TSMI3dPrinterList.Image = global::SurferBuddy.Properties.Resources.PickFolder;
            this.TSMI3dPrinterList.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TSMI3dPrinterList.Name = "TSMI3dPrinterList";
            this.TSMI3dPrinterList.Size = new System.Drawing.Size(142, 28);
            this.TSMI3dPrinterList.Text = "3D Printer list";
            this.TSMI3dPrinterList.ToolTipText = "mark as ordered from below";
            this.TSMI3dPrinterList.DropDownOpening += new System.EventHandler(this.TSMI3dPrinterList_Click);
            // 
            // toolStripButtonDecreement
            // 
            this.toolStripButtonDecreement.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDecreement.Image = global::SurferBuddy.Properties.Resources.decrease_24x24;
            this.toolStripButtonDecreement.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDecreement.Name = "toolStripButtonDecreement";
            this.toolStripButtonDecreement.Size = new System.Drawing.Size(28, 28);
            this.toolStripButtonDecreement.Text = "toolStripButton1";
            this.toolStripButtonDecreement.Click += new System.EventHandler(this.toolStripButtonDecreement_Click);
            // 
            // toolStripButtonIncreement
            // 
            this.toolStripButtonIncreement.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonIncreement.Image = global::SurferBuddy.Properties.Resources.increase_24x24;
            this.toolStripButtonIncreement.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonIncreement.Name = "toolStripButtonIncreement";
            this.toolStripButtonIncreement.Size = new System.Drawing.Size(28, 28);
            this.toolStripButtonIncreement.Text = "toolStripButton1";
            this.toolStripButtonIncreement.Click += new System.EventHandler(this.toolStripButtonIncreement_Click);
            // 
            // toolStripButton81
            // 
            this.toolStripButton81.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton81.Image = global::SurferBuddy.Properties.Resources.recyclingbin_24x24;
            this.toolStripButton81.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton81.Name = "toolStripButton81";
            this.toolStripButton81.Size = new System.Drawing.Size(28, 28);
            this.toolStripButton81.Text = "Delete Part?";
            this.toolStripButton81.ToolTipText = "Delete Selected Part";
            this.toolStripButton81.Click += new System.EventHandler(this.toolStripButtonDeletedPartOrderRow_Click);
            // 
            // reloadButton
            // 
            this.reloadButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.reloadButton.Image = global::SurferBuddy.Properties.Resources.refresh_32x32;
            this.reloadButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.reloadButton.Name = "reloadButton";
            this.reloadButton.Size = new System.Drawing.Size(28, 28);
            this.reloadButton.Text = "toolStripButton1";
            this.reloadButton.Click += new System.EventHandler(this.reloadButton_Click);
            // 
            // tabControlParts
            // 
            this.tabControlParts.Controls.Add(this.tabPageOrdered);
            this.tabControlParts.Controls.Add(this.tabPageReceived);
            this.tabControlParts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlParts.Location = new System.Drawing.Point(0, 0);
            this.tabControlParts.Name = "tabControlParts";
            this.tabControlParts.SelectedIndex = 0;
            this.tabControlParts.Size = new System.Drawing.Size(947, 289);
            this.tabControlParts.TabIndex = 68;
            // 
            // tabPageOrdered
            // 
            this.tabPageOrdered.Controls.Add(this.DGVPartsOrdered);
            this.tabPageOrdered.Controls.Add(this.toolStrip10);
            this.tabPageOrdered.Location = new System.Drawing.Point(4, 22);
            this.tabPageOrdered.Name = "tabPageOrdered";
            this.tabPageOrdered.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageOrdered.Size = new System.Drawing.Size(939, 263);
            this.tabPageOrdered.TabIndex = 0;
            this.tabPageOrdered.Text = "Parts Ordered";
            this.tabPageOrdered.UseVisualStyleBackColor = true;
            // 
            // DGVPartsOrdered
            // 
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DGVPartsOrdered.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
            this.DGVPartsOrdered.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.DGVPartsOrdered.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.DGVPartsOrdered.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DGVPartsOrdered.ContextMenuStrip = this.CMPartsOrdered;
            this.DGVPartsOrdered.DataSourceCSVFile = "";
            this.DGVPartsOrdered.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DGVPartsOrdered.Location = new System.Drawing.Point(3, 40);
            this.DGVPartsOrdered.Name = "DGVPartsOrdered";
            this.DGVPartsOrdered.RowHeadersWidth = 62;
            this.DGVPartsOrdered.Size = new System.Drawing.Size(933, 220);
            this.DGVPartsOrdered.TabIndex = 68;
            this.DGVPartsOrdered.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.DGVParts_MouseDoubleClick);
            // 
            // CMPartsOrdered
            // 
            this.CMPartsOrdered.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Bold);
            this.CMPartsOrdered.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.CMPartsOrdered.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TSMIMarkAsPurchased});
            this.CMPartsOrdered.Name = "CMExportGridView";
            this.CMPartsOrdered.Size = new System.Drawing.Size(238, 34);
            this.CMPartsOrdered.Click += new System.EventHandler(this.CMPartsOrdered_Click);
            // 
            // TSMIMarkAsPurchased
            // 
            this.TSMIMarkAsPurchased.Name = "TSMIMarkAsPurchased";
            this.TSMIMarkAsPurchased.Size = new System.Drawing.Size(237, 30);
            this.TSMIMarkAsPurchased.Text = "Mark as Received";
            // 
            // toolStrip10
            // 
            this.toolStrip10.BackColor = System.Drawing.SystemColors.ControlLight;
            this.toolStrip10.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStrip10.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TSBSaveToPartsOrdered,
            this.toolStripSeparator25,
            this.toolStripButton23,
            this.reloadBtn2});
            this.toolStrip10.Location = new System.Drawing.Point(3, 3);
            this.toolStrip10.Name = "toolStrip10";
            this.toolStrip10.Padding = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.toolStrip10.Size = new System.Drawing.Size(933, 37);
            this.toolStrip10.TabIndex = 67;
            this.toolStrip10.Text = "toolStrip2";
            // 
            // TSBSaveToPartsOrdered
            // 
            this.TSBSaveToPartsOrdered.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TSBSaveToPartsOrdered.Image = global::SurferBuddy.Properties.Resources.save_32x32;
            this.TSBSaveToPartsOrdered.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TSBSaveToPartsOrdered.Name = "TSBSaveToPartsOrdered";
            this.TSBSaveToPartsOrdered.Size = new System.Drawing.Size(28, 28);
            this.TSBSaveToPartsOrdered.Text = "Save Data";
            this.TSBSaveToPartsOrdered.ToolTipText = "Save GRIDVIEW to PartsOrdered.CSV";
            this.TSBSaveToPartsOrdered.Click += new System.EventHandler(this.TSBSaveToPartsOrdered_Click);
            // 
            // toolStripSeparator25
            // 
            this.toolStripSeparator25.Name = "toolStripSeparator25";
            this.toolStripSeparator25.Size = new System.Drawing.Size(6, 31);
            // 
            // toolStripButton23
            // 
            this.toolStripButton23.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButton23.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton23.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton23.Name = "toolStripButton23";
            this.toolStripButton23.Size = new System.Drawing.Size(23, 28);
            this.toolStripButton23.Text = "Generate BOM Pick with Pictures";
            // 
            // reloadBtn2
            // 
            this.reloadBtn2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.reloadBtn2.Image = global::SurferBuddy.Properties.Resources.refresh_32x32;
            this.reloadBtn2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.reloadBtn2.Name = "reloadBtn2";
            this.reloadBtn2.Size = new System.Drawing.Size(28, 28);
            this.reloadBtn2.Text = "toolStripButton1";
            this.reloadBtn2.Click += new System.EventHandler(this.reloadBtn2_Click);
            // 
            // tabPageReceived
            // 
            this.tabPageReceived.Controls.Add(this.DGVPartsReceived);
            this.tabPageReceived.Controls.Add(this.toolStrip11);
            this.tabPageReceived.Location = new System.Drawing.Point(4, 22);
            this.tabPageReceived.Name = "tabPageReceived";
            this.tabPageReceived.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageReceived.Size = new System.Drawing.Size(939, 263);
            this.tabPageReceived.TabIndex = 1;
            this.tabPageReceived.Text = "Parts Received";
            this.tabPageReceived.UseVisualStyleBackColor = true;
            // 
            // DGVPartsReceived
            // 
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DGVPartsReceived.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle3;
            this.DGVPartsReceived.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.DGVPartsReceived.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.DGVPartsReceived.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DGVPartsReceived.DataSourceCSVFile = "";
            this.DGVPartsReceived.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DGVPartsReceived.Location = new System.Drawing.Point(3, 40);
            this.DGVPartsReceived.Name = "DGVPartsReceived";
            this.DGVPartsReceived.RowHeadersWidth = 62;
            this.DGVPartsReceived.Size = new System.Drawing.Size(933, 220);
            this.DGVPartsReceived.TabIndex = 70;
            this.DGVPartsReceived.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.DGVParts_MouseDoubleClick);
            // 
            // toolStrip11
            // 
            this.toolStrip11.BackColor = System.Drawing.SystemColors.ControlLight;
            this.toolStrip11.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStrip11.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TSBSaveToPartsReceived,
            this.toolStripSeparator26,
            this.toolStripButton11,
            this.reloadPartsReceivedBtn});
            this.toolStrip11.Location = new System.Drawing.Point(3, 3);
            this.toolStrip11.Name = "toolStrip11";
            this.toolStrip11.Padding = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.toolStrip11.Size = new System.Drawing.Size(933, 37);
            this.toolStrip11.TabIndex = 68;
            this.toolStrip11.Text = "toolStrip2";
            // 
            // TSBSaveToPartsReceived
            // 
            this.TSBSaveToPartsReceived.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TSBSaveToPartsReceived.Image = global::SurferBuddy.Properties.Resources.save_32x32;
            this.TSBSaveToPartsReceived.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TSBSaveToPartsReceived.Name = "TSBSaveToPartsReceived";
            this.TSBSaveToPartsReceived.Size = new System.Drawing.Size(28, 28);
            this.TSBSaveToPartsReceived.Text = "Save Data";
            this.TSBSaveToPartsReceived.ToolTipText = "Save GRIDVIEW to PartsOrdered.CSV";
            this.TSBSaveToPartsReceived.Click += new System.EventHandler(this.TSBSaveToPartsReceived_Click);
            // 
            // toolStripSeparator26
            // 
            this.toolStripSeparator26.Name = "toolStripSeparator26";
            this.toolStripSeparator26.Size = new System.Drawing.Size(6, 31);
            // 
            // toolStripButton11
            // 
            this.toolStripButton11.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButton11.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton11.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton11.Name = "toolStripButton11";
            this.toolStripButton11.Size = new System.Drawing.Size(23, 28);
            this.toolStripButton11.Text = "Generate BOM Pick with Pictures";
            // 
            // reloadPartsReceivedBtn
            // 
            this.reloadPartsReceivedBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.reloadPartsReceivedBtn.Image = global::SurferBuddy.Properties.Resources.refresh_32x32;
            this.reloadPartsReceivedBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.reloadPartsReceivedBtn.Name = "reloadPartsReceivedBtn";
            this.reloadPartsReceivedBtn.Size = new System.Drawing.Size(28, 28);
            this.reloadPartsReceivedBtn.Text = "toolStripButton1";
            this.reloadPartsReceivedBtn.Click += new System.EventHandler(this.reloadPartsReceivedBtn_Click);
            // 
            // PrintQuePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer2);
            this.Name = "PrintQuePanel";
            this.Size = new System.Drawing.Size(947, 557);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DGVParts2Order)).EndInit();
            this.PartsToOrderToolStrip.ResumeLayout(false);
            this.PartsToOrderToolStrip.PerformLayout();
            this.tabControlParts.ResumeLayout(false);
            this.tabPageOrdered.ResumeLayout(false);
            this.tabPageOrdered.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DGVPartsOrdered)).EndInit();
            this.CMPartsOrdered.ResumeLayout(false);
            this.toolStrip10.ResumeLayout(false);
            this.toolStrip10.PerformLayout();
            this.tabPageReceived.ResumeLayout(false);
            this.tabPageReceived.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DGVPartsReceived)).EndInit();
            this.toolStrip11.ResumeLayout(false);
            this.toolStrip11.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.ToolStrip PartsToOrderToolStrip;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton13;
        private System.Windows.Forms.ToolStripMenuItem openCSVParts2OrderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importAlibreBOMToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem importDIPBOMToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importSolidWorksBOMToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importSSBBOMToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newBOMListToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton tsbSaveCSVFilePurchasing;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator19;
        private System.Windows.Forms.ToolStripButton toolStripButton52;
        private System.Windows.Forms.ToolStripButton toolStripButton81;
        private System.Windows.Forms.ToolStripButton toolStripButton84;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripDropDownButton TSMI3dPrinterList;
        private System.Windows.Forms.TabControl tabControlParts;
        private System.Windows.Forms.TabPage tabPageOrdered;
        private System.Windows.Forms.ToolStrip toolStrip10;
        private System.Windows.Forms.ToolStripButton TSBSaveToPartsOrdered;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator25;
        private System.Windows.Forms.ToolStripButton toolStripButton23;
        private System.Windows.Forms.TabPage tabPageReceived;
        private System.Windows.Forms.ToolStrip toolStrip11;
        private System.Windows.Forms.ToolStripButton TSBSaveToPartsReceived;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator26;
        private System.Windows.Forms.ToolStripButton toolStripButton11;
        private System.Windows.Forms.ContextMenuStrip CMPartsOrdered;
        private System.Windows.Forms.ToolStripMenuItem TSMIMarkAsPurchased;
        public SurferBuddy.Controls.SuferbuffdyDataGrid DGVParts2Order;
        public SurferBuddy.Controls.SuferbuffdyDataGrid DGVPartsReceived;
        public SurferBuddy.Controls.SuferbuffdyDataGrid DGVPartsOrdered;
        private System.Windows.Forms.ToolStripButton toolStripButtonDecreement;
        private System.Windows.Forms.ToolStripButton toolStripButtonIncreement;
        private System.Windows.Forms.ToolStripButton reloadButton;
        private System.Windows.Forms.ToolStripButton reloadBtn2;
        private System.Windows.Forms.ToolStripButton reloadPartsReceivedBtn;
    }
}
