/*
 * Runs a print queue in three stages: parts to print, parts ordered and parts received. Each stage
 * is a grid saved to its own CSV file in the component folder. A part enters the first grid
 * through AddPartToPrintQue, which merges it with an existing row of the same part and material.
 * Picking a printer from the drop-down moves the selected rows to the ordered grid, and the
 * ordered grid's context menu moves them on to the received grid; each step re-saves the grids it
 * changed. Adding, ordering and receiving also append a line to the part's PurchaseHistory.csv
 * when that part's folder exists. The add and move methods cast a grid's DataSource to DataTable,
 * so the grids must already be filled through the Load methods (frmMain.main.LoadCsvFile) before
 * those methods run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CustomTools;
using SurferBuddy.Controls;

namespace SurferBuddy.Panels
{
    public partial class PrintQuePanel : UserControl
    {
        /// <summary>
        /// Bare file names: GetCSVPath places each one in the component folder, so every stage is
        /// stored next to the part folders.
        /// </summary>
        public const string PrintListPath = "3dPrinterList.csv";
        public const string PrintQuePath = "PrintQue.csv";
        public const string PrintQueOrderedPath = "PrintQueOrdered.csv";
        public const string PrintQueReceivedPath = "PrintQueReceived.csv";

        /// <summary>
        /// The handlers are attached after InitializeComponent, because the grids they listen to
        /// are only created there. Each grid's reload request refills just that grid from its own
        /// file.
        /// </summary>
        public PrintQuePanel()
        {
            InitializeComponent();
            DGVPartsOrdered.ReloadRequestEvent += DGVPartsOrdered_ReloadRequestEvent;
            DGVParts2Order.ReloadRequestEvent += DGVParts2Order_ReloadRequestEvent;
            DGVPartsReceived.ReloadRequestEvent += DGVPartsReceived_ReloadRequestEvent;
        }


        private void DGVPartsReceived_ReloadRequestEvent(object sender, EventArgs e)
        {
            LoadPartsReceivedList();
        }

        private void DGVParts2Order_ReloadRequestEvent(object sender, EventArgs e)
        {
            LoadOrderList();
        }

        private void DGVPartsOrdered_ReloadRequestEvent(object sender, EventArgs e)
        {
            LoadPartOnOrderList();
        }

        /// <summary>
        /// Refills all three grids from disk, in queue order.
        /// </summary>
        public void LoadData()
        {
            LoadOrderList();
            LoadPartOnOrderList();
            LoadPartsReceivedList();
        }
        /// <summary>
        /// In the ten-column layout built by the add methods, index 5 is "Due Date". Making it
        /// read-only leaves the date picker opened by DGVParts_MouseDoubleClick as the way to set
        /// it. The count check keeps a file with fewer columns from throwing.
        /// </summary>
        public void LoadOrderList()
        {
            frmMain.main.LoadCsvFile(DGVParts2Order, GetCSVPath(PrintQuePath));
            AutoResizeDGV(this.DGVParts2Order);
            if (this.DGVParts2Order.Columns.Count > 5)
            {
                this.DGVParts2Order.Columns[5].ReadOnly = true;
            }
        }

        public void LoadPartOnOrderList()
        {
            frmMain.main.LoadCsvFile(DGVPartsOrdered, GetCSVPath(PrintQueOrderedPath));
            AutoResizeDGV(this.DGVPartsOrdered);
            if (this.DGVPartsOrdered.Columns.Count > 5)
            {
                this.DGVPartsOrdered.Columns[5].ReadOnly = true;
            }
        }

        public void LoadPartsReceivedList()
        {
            frmMain.main.LoadCsvFile(DGVPartsReceived, GetCSVPath(PrintQueReceivedPath));
            AutoResizeDGV(this.DGVPartsReceived);
            if (this.DGVPartsReceived.Columns.Count > 5)
            {
                this.DGVPartsReceived.Columns[5].ReadOnly = true;
            }
        }

        /// <summary>
        /// Joins with a backslash and does no check that the folder exists. For example, a
        /// component folder C:\Parts gives C:\Parts\PrintQue.csv.
        /// </summary>
        public string GetCSVPath(string filename)
        {
            return RegSettings.SurferBuddy["ComponentFolder"] + "\\" + filename;
        }


        /// <summary>
        /// Wired to DropDownOpening, so the menu is rebuilt from the file each time it opens.
        /// Clearing first keeps items from piling up across openings.
        /// </summary>
        private void TSMI3dPrinterList_Click(object sender, EventArgs e)
        {
            TSMI3dPrinterList.DropDownItems.Clear();
            string ReadPath = GetCSVPath(PrintListPath);
            // A missing list is replaced by the default list before it is read, so the menu always
            // has entries after the first opening.
            if (!File.Exists(ReadPath))
            {
                CreateDefault3dPrinterList(ReadPath);
            }
            string[] printers = File.ReadAllLines(ReadPath);

            // Only the first comma-separated field of each line becomes the item text. A blank
            // line gives an item with empty text, which PrinterItem_Click ignores.
            foreach (string printer in printers)
            {
                ToolStripMenuItem printerMnuItem = new ToolStripMenuItem()
                {
                    Text = printer.Split(',')[0],
                    Font = new Font(FontFamily.GenericSansSerif, 18, FontStyle.Bold)
                };
                printerMnuItem.Click += PrinterItem_Click;
                TSMI3dPrinterList.DropDownItems.Add(printerMnuItem);
            }

            // The separator and the edit entry are added after the printers, so they always sit at
            // the bottom of the menu.
            ToolStripSeparator toolStripSeparator = new ToolStripSeparator();

            ToolStripMenuItem EditBtn = new ToolStripMenuItem()
            {
                Text = "Edit 3D printer list",
                Font = new Font(FontFamily.GenericSansSerif, 18, FontStyle.Bold)
            };
            EditBtn.Click += Edit_3DPrinterList_List_Click;
            TSMI3dPrinterList.DropDownItems.Add(toolStripSeparator);
            TSMI3dPrinterList.DropDownItems.Add(EditBtn);
        }

        private void Edit_3DPrinterList_List_Click(object sender, EventArgs e)
        {
            string path = GetCSVPath(PrintListPath);
            if (!File.Exists(path)) { return; }
            // Opens the file with the program Windows associates with .csv. Mono's shell start never
            // reaches xdg-open, so there it is called, with the path in its own form.
            if (Type.GetType("Mono.Runtime") != null) System.Diagnostics.Process.Start("xdg-open", "\"" + path.Replace('\\', '/') + "\"");
            else System.Diagnostics.Process.Start(path);
        }
        /// <summary>
        /// Writes the starting list used when none exists. The menu only reads the first field of
        /// each line.
        /// </summary>
        private void CreateDefault3dPrinterList(string printerListFilePath)
        {
            string[] lines = { "Hydra 21,102.688.182.1,bedrom3, Hydra21,PLA"
                                , "System 30M,21,102.688.182.1,bedrom3,System30M,PLA"
                                , "Engine SR,21,102.688.182.1,bedrom3,EngineSR,PLA"
                                , "Engine HR,21,102.688.182.1,bedrom3,EngineHR,PLA"
                        };
            Utils.FileUtil.FileWriteAllLines(printerListFilePath, lines);
        }

        /// <summary>
        /// The clicked item's text becomes the printer name stored with each ordered row.
        /// </summary>
        private void PrinterItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem printerButton = (ToolStripMenuItem)sender;
            if (printerButton == null || printerButton.Text == "") { return; }
            PartsOrderedDGVAddPart(printerButton.Text);
        }

        /// <summary>
        /// Moves the selected to-print rows into the ordered grid. Cells 0 to 6 are copied, cell 7
        /// takes the printer name, cell 8 takes today's date and cell 9 takes the browser's current
        /// URL. The ordered file is saved before the rows are removed from the to-print grid.
        /// </summary>
        public void PartsOrderedDGVAddPart(string SupplierName)
        {
            if (this.DGVParts2Order.SelectedRows.Count == 0)
            { return; }
            string[] row = new string[10];
            string Url = frmMain.main.ChromeBrowser.Url;

            DataTable OrderDataTable = (DataTable)this.DGVPartsOrdered.DataSource;
            // A table with fewer than ten columns, such as one loaded from an empty or short file,
            // has its rows and columns wiped and is rebuilt with the ten-column layout. Any rows
            // it held are lost from the grid.
            if (OrderDataTable.Columns.Count < 10)
            {
                OrderDataTable.Rows.Clear();
                OrderDataTable.Columns.Clear();
                OrderDataTable.Columns.Add("Qty");
                OrderDataTable.Columns.Add("GEPart#");
                OrderDataTable.Columns.Add("Description");
                OrderDataTable.Columns.Add("Date Entered");
                OrderDataTable.Columns.Add("Raw Mat Order Date");
                OrderDataTable.Columns.Add("Due Date");
                OrderDataTable.Columns.Add("Date Reqrd");
                OrderDataTable.Columns.Add("Status ?");
                OrderDataTable.Columns.Add("Date Ordered");
                OrderDataTable.Columns.Add("URL");
            }
            // The last grid row is skipped because it is taken to be the new-row placeholder. One
            // array is reused for every row, which works because DataRowCollection.Add copies the
            // values into a new DataRow.
            foreach (DataGridViewRow r in this.DGVParts2Order.SelectedRows)
            {
                if (r.Index != this.DGVParts2Order.Rows.Count - 1)
                {
                    row[0] = r.Cells[0].Value.ToString();
                    row[1] = r.Cells[1].Value.ToString();
                    row[2] = r.Cells[2].Value.ToString();
                    row[3] = r.Cells[3].Value.ToString();
                    row[4] = r.Cells[4].Value.ToString();
                    row[5] = r.Cells[5].Value.ToString();
                    row[6] = r.Cells[6].Value.ToString();
                    row[7] = SupplierName;
                    row[8] = DateTime.Now.ToString("MM/dd/yyyy");
                    row[9] = Url;
                    OrderDataTable.Rows.Add(row);
                    // Logged under cell 1, so history is only written when a folder named after
                    // that value exists.
                    AddPurchaseHistory(row[1], "Purchase", row);
                }
            }
            AutoResizeDGV(this.DGVPartsOrdered);
            frmMain.main.SaveCsvFile(DGVPartsOrdered, GetCSVPath(PrintQueOrderedPath));
            foreach (DataGridViewRow r in this.DGVParts2Order.SelectedRows)
            {
                if (r.Index != this.DGVParts2Order.Rows.Count - 1)
                {
                    this.DGVParts2Order.Rows.RemoveAt(r.Index);
                }
            }
            // Re-sorted by column 1 so the list stays ordered by part number after the removals.
            DGVParts2Order.Sort(DGVParts2Order.Columns[1], ListSortDirection.Ascending);
            AutoResizeDGV(this.DGVParts2Order);
            frmMain.main.SaveCsvFile(DGVParts2Order, frmMain.main.GetParts2OrderFileName());
            tabControlParts.SelectedTab = tabPageOrdered;
        }

        /// <summary>
        /// Appends one line to the part's PurchaseHistory.csv with the ten row values plus the
        /// status in an eleventh column. It returns silently when the part folder is missing.
        /// </summary>
        private void AddPurchaseHistory(string partNum, string orderStatus, string[] data)
        {
            string partFolder = RegSettings.SurferBuddy["ComponentFolder"] + "\\" + partNum;
            if (!Directory.Exists(partFolder))
            {
                return;
            }
            string historyPath = partFolder + "\\PurchaseHistory.csv";

            // The header line is written only when the file is first created, so every later line
            // lines up with these eleven columns.
            if (!File.Exists(historyPath))
            {
                string[] headers = { "Qty", "GEPart#", "Description", "Date Entered", "Raw Mat Order Date", "Due Date", "Date reqrd", "Status ?", "Date Ordered", "URL", "Order Status" };
                AppendLineToCSV(historyPath, headers);
            }

            // The values are copied into a new list because AppendLineToCSV quotes its array in
            // place. AddPartToPrintQue adds the same row array to the grid after logging it, so
            // quoting the original would put the quotes into the grid.
            List<string> HistoryData = data.ToList();
            HistoryData.Add(orderStatus);
            AppendLineToCSV(historyPath, HistoryData.ToArray());
        }


        /// <summary>
        /// Wraps every field in double quotes so that commas inside a field stay within it. Any
        /// double quote in a field first becomes a single quote, so Bracket, 3" wide is written as
        /// "Bracket, 3' wide". The array passed in is changed in place, and File.AppendAllLines
        /// creates the file if it is missing.
        /// </summary>
        private void AppendLineToCSV(string file, string[] data)
        {
            for (int i = 0; i < data.Length; i++)
            {
                string tempStr = data[i].Replace('"', '\'');
                data[i] = "\"" + tempStr + "\"";
            }
            File.AppendAllLines(file, new string[] { string.Join(",", data) });
        }

        /// <summary>
        /// Fits columns to their content, then caps each one at the width set in
        /// frmMain.main.NUDMaxColumnWidth. The Invoke branches let this run from a thread that does
        /// not own the grid.
        /// </summary>
        public void AutoResizeDGV(DataGridView grd)
        {
            if (grd.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => { grd.AutoResizeColumns(); }));
            }
            else
            {
                grd.AutoResizeColumns();
            }
            foreach (DataGridViewColumn c in grd.Columns)
            {
                // The auto-size mode is switched off first, or the grid would size the column
                // again. With a cap of 300, a 450-pixel column becomes 300 and a 200-pixel column
                // is left as it is. Decimal.ToInt32 drops any fraction of the cap.
                if (c.Width > frmMain.main.NUDMaxColumnWidth.Value)
                {
                    c.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    if (grd.InvokeRequired)
                    {
                        this.Invoke(new MethodInvoker(() => { c.Width = Decimal.ToInt32(frmMain.main.NUDMaxColumnWidth.Value); }));
                    }
                    else
                    {
                        c.Width = Decimal.ToInt32(frmMain.main.NUDMaxColumnWidth.Value);
                    }
                }
            }

            if (grd.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => { grd.Refresh(); }));
            }
            else
            {
                grd.Refresh();
            }
        }


        /// <summary>
        /// Attached to the whole context strip's Click, not to its single item. It moves the
        /// selected ordered rows to the received grid, copying cells 0 to 8 and replacing cell 9
        /// with the browser's current URL, and logs each one as "Receive".
        /// </summary>
        private void CMPartsOrdered_Click(object sender, EventArgs e)
        {
            if (DGVPartsOrdered.Rows.Count == 0)
            { return; }
            if (this.DGVPartsOrdered.SelectedRows.Count == 0)
            { return; }
            string[] row = new string[10];
            string Url = frmMain.main.ChromeBrowser.Url;
            DataTable FiledDataTable = (DataTable)this.DGVPartsReceived.DataSource;
            // Same ten-column rebuild as in PartsOrderedDGVAddPart, with the same loss of any rows
            // in a short table.
            if (FiledDataTable.Columns.Count < 10)
            {
                FiledDataTable.Rows.Clear();
                FiledDataTable.Columns.Clear();
                FiledDataTable.Columns.Add("Qty");
                FiledDataTable.Columns.Add("GEPart#");
                FiledDataTable.Columns.Add("Description");
                FiledDataTable.Columns.Add("Date Entered");
                FiledDataTable.Columns.Add("Raw Mat Order Date");
                FiledDataTable.Columns.Add("Due Date");
                FiledDataTable.Columns.Add("Date Reqrd");
                FiledDataTable.Columns.Add("Status ?");
                FiledDataTable.Columns.Add("Date Ordered");
                FiledDataTable.Columns.Add("URL");
            }
            foreach (DataGridViewRow r in this.DGVPartsOrdered.SelectedRows)
            {
                if (r.Index != this.DGVPartsOrdered.Rows.Count - 1)
                {
                    row[0] = r.Cells[0].Value.ToString();
                    row[1] = r.Cells[1].Value.ToString();
                    row[2] = r.Cells[2].Value.ToString();
                    row[3] = r.Cells[3].Value.ToString();
                    row[4] = r.Cells[4].Value.ToString();
                    row[5] = r.Cells[5].Value.ToString();
                    row[6] = r.Cells[6].Value.ToString();
                    row[7] = r.Cells[7].Value.ToString();
                    row[8] = r.Cells[8].Value.ToString();
                    row[9] = Url;
                    FiledDataTable.Rows.Add(row);
                    AddPurchaseHistory(row[1], "Receive", row);
                }
            }
            // The received file is saved before the rows are removed from the ordered grid; then
            // the ordered grid is saved and its tab is shown.
            AutoResizeDGV(this.DGVPartsReceived);
            frmMain.main.SaveCsvFile(DGVPartsReceived, GetCSVPath(PrintQueReceivedPath));
            foreach (DataGridViewRow r in this.DGVPartsOrdered.SelectedRows)
            {
                if (r.Index != this.DGVPartsOrdered.Rows.Count - 1)
                {
                    this.DGVPartsOrdered.Rows.RemoveAt(r.Index);
                }
            }
            AutoResizeDGV(this.DGVPartsOrdered);
            frmMain.main.SaveCsvFile(DGVPartsOrdered, GetCSVPath(PrintQueOrderedPath));
            tabControlParts.SelectedTab = tabPageReceived;
        }

        /// <summary>
        /// Adds a part, named by its folder under the component folder, to the to-print grid, or
        /// raises the quantity of an existing row. The part's Properties file must exist; its first
        /// two entries give the part number and the description.
        /// </summary>
        public void AddPartToPrintQue(string partName, int Quantity2Order, string MaterialToPrintFrom)
        {
            if (!Directory.Exists(RegSettings.SurferBuddy["ComponentFolder"]))
            {
                MessageBox.Show("componenet directory is invalid, please go to settings under help and choose working directory");
                return;
            }
            string FilePath = GetCSVPath(PrintQuePath);
            string propertiesFile = RegSettings.SurferBuddy["ComponentFolder"] + "\\" + partName + "\\Properties";
            if (!File.Exists(propertiesFile))
            {
                MessageBox.Show("Invalid Part Name, cannot find file " + propertiesFile);
                return;
            }

            string[] properties = frmMain.DeSerializeArray(propertiesFile);
            string[] row = new string[10];
            row[0] = Quantity2Order.ToString();
            row[1] = properties[0];//part number
            row[2] = properties[1];//Description
            // This date has a two-digit year, while the ordered rows use a four-digit year.
            row[3] = DateTime.Now.ToString("MM/dd/yy");//Date Entered
            row[4] = "00/00/0000";
            row[5] = "00/00/0000";
            row[6] = "";
            row[7] = MaterialToPrintFrom;
            row[8] = "";
            row[9] = "URL";
            // The request is logged before the duplicate check, so a merge into an existing row is
            // logged too.
            AddPurchaseHistory(partName, "Request", row);
            int rowCount = this.DGVParts2Order.Rows.Count;
            string SecondCellValue = "";
            // A row matches only when cell 1 equals the folder name and cell 7 equals the
            // material. The placeholder row has a null cell 1 and is skipped. On a match, 3
            // existing plus 2 requested gives 5; the file is saved and the method returns without
            // sorting or resizing.
            for (int counter = 0; counter < rowCount; counter++)
            {
                if (DGVParts2Order.Rows[counter].Cells[1].Value != null)
                {
                    string FirstCellValue = DGVParts2Order.Rows[counter].Cells[1].Value.ToString();
                    SecondCellValue = DGVParts2Order.Rows[counter].Cells[7].Value.ToString();
                    if (FirstCellValue == partName && SecondCellValue == MaterialToPrintFrom)
                    {
                        frmMain.main.TALK(DGVParts2Order.Rows[counter].Cells[0].Value + " pieces Already on Print List, Press Undo to remove last quantity ");

                        int Count2Order = Convert.ToInt32(DGVParts2Order.Rows[counter].Cells[0].Value.ToString());
                        frmMain.main.TALK(Count2Order + " pieces Already on Print List, Press Undo to remove last order");
                        Count2Order += Quantity2Order;
                        DGVParts2Order.Rows[counter].Cells[0].Value = Count2Order.ToString();

                        frmMain.main.SaveCsvFile(DGVParts2Order, FilePath);
                        return;
                    }
                }
            }
            DataTable OrderDataTable = (DataTable)this.DGVParts2Order.DataSource;
            // Same ten-column rebuild as in the other add methods, so a short table loses its rows
            // before the new one goes in.
            if (OrderDataTable.Columns.Count < 10)
            {
                OrderDataTable.Rows.Clear();
                OrderDataTable.Columns.Clear();
                OrderDataTable.Columns.Add("Qty");
                OrderDataTable.Columns.Add("GEPart#");
                OrderDataTable.Columns.Add("Description");
                OrderDataTable.Columns.Add("Date Entered");
                OrderDataTable.Columns.Add("Raw Mat Order Date");
                OrderDataTable.Columns.Add("Due Date");
                OrderDataTable.Columns.Add("Date Reqrd");
                OrderDataTable.Columns.Add("Status ?");
                OrderDataTable.Columns.Add("Date Ordered");
                OrderDataTable.Columns.Add("URL");
            }

            OrderDataTable.Rows.Add(row);
            DGVParts2Order.Sort(DGVParts2Order.Columns[1], ListSortDirection.Ascending);
            AutoResizeDGV(this.DGVParts2Order);

            frmMain.main.SaveCsvFile(DGVParts2Order, FilePath);
            frmMain.main.TALK(string.Format("{0}", Quantity2Order) + " parts added to Print list");
        }

        /// <summary>
        /// The cell last double-clicked in any of the three grids. DatePickerSelected writes the
        /// chosen date into it.
        /// </summary>
        DataGridViewCell CurrentDateCell;
        public void DatePickerSelected(string date)
        {
            if (CurrentDateCell == null) { return; }
            CurrentDateCell.Value = date;
        }

        private void DGVParts_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            CurrentDateCell = dgv.CurrentCell;
            // Only columns whose name contains DUE in any case, e.g. "Due Date", open the picker. An
            // empty list has no current cell.
            if (CurrentDateCell == null || !dgv.Columns[CurrentDateCell.ColumnIndex].Name.ToUpper().Contains("DUE")) { return; }
            // The picker is placed at the mouse point after Show and reports the chosen date back
            // through the DateSelected callback.
            DatePicker pD = new DatePicker();
            pD.DateSelected = DatePickerSelected;
            pD.Show();
            pD.Location = dgv.PointToScreen(e.Location);
        }

        /// <summary>
        /// A row counts as selected when any of its cells is selected, so a partial cell selection
        /// also removes the row. The loop runs over a copied list so that removing rows does not
        /// disturb it, and the placeholder row is never removed.
        /// </summary>
        private void toolStripButtonDeletedPartOrderRow_Click(object sender, EventArgs e)
        {
            if (DGVParts2Order.Rows.Count < 1)
            { return; }
            foreach (DataGridViewRow row in DGVParts2Order.Rows.Cast<DataGridViewRow>().ToList())
            {
                bool wasSelected = false;
                foreach (DataGridViewCell r in row.Cells)
                {
                    if (r.Selected)
                    {
                        wasSelected = r.Selected;
                        break;
                    }
                }
                if (wasSelected && !row.IsNewRow)
                {
                    DGVParts2Order.Rows.RemoveAt(row.Index);
                }
            }
            DGVParts2Order.Sort(DGVParts2Order.Columns[1], ListSortDirection.Ascending);
            AutoResizeDGV(this.DGVParts2Order);
            frmMain.main.SaveCsvFile(this.DGVParts2Order, GetCSVPath(PrintQuePath));
        }

        /// <summary>
        /// Changes only the first row that has a selected cell, counting from the top. A quantity
        /// that does not parse counts as 0, so decreasing it gives -1. A result below 1 removes the
        /// row, so decreasing a quantity of 1 deletes it; the grid is then sorted and saved.
        /// </summary>
        public void Increase2DecreaseQty(bool Increase)
        {
            if (DGVParts2Order.Rows.Count < 1)
            { return; }
            int selectedrowindex = -1;
            foreach (DataGridViewRow row in DGVParts2Order.Rows)
            {
                bool wasSelected = false;
                foreach (DataGridViewCell r in row.Cells)
                {
                    if (r.Selected)
                    {
                        wasSelected = r.Selected;
                        break;
                    }
                }
                if (wasSelected)
                {
                    selectedrowindex = row.Index;
                    break;
                }
            }
            if (selectedrowindex == -1 || DGVParts2Order.Rows[selectedrowindex].IsNewRow)
            { return; }
            DataGridViewRow selectedRow = DGVParts2Order.Rows[selectedrowindex];
            int qty = 0;
            Int32.TryParse(selectedRow.Cells[0].Value.ToString(), out qty);
            qty = Increase ? qty + 1 : qty - 1;
            if (qty < 1)
            {
                DGVParts2Order.Rows.RemoveAt(selectedrowindex);
            }
            else
            {
                selectedRow.Cells[0].Value = qty.ToString();
            }
            DGVParts2Order.Sort(DGVParts2Order.Columns[1], ListSortDirection.Ascending);
            AutoResizeDGV(this.DGVParts2Order);
            frmMain.main.SaveCsvFile(this.DGVParts2Order, GetCSVPath(PrintQuePath));
        }

        private void toolStripButtonDecreement_Click(object sender, EventArgs e)
        {
            Increase2DecreaseQty(false);
        }

        private void toolStripButtonIncreement_Click(object sender, EventArgs e)
        {
            Increase2DecreaseQty(true);
        }

        /// <summary>
        /// Adds the part folder selected in the browser (else the folder it shows) with the
        /// quantity and material asked from the user.
        /// </summary>
        private void toolStripButton52_Click(object sender, EventArgs e)
        {
            DocExpListViewItem item = frmMain.main.SelectedEntry;
            string partFolder = item != null && item.FileType.Group.GroupType == Enums.GroupTypes.Folder ? item.Path : frmMain.main.CurrentFolder;
            // A quantity that is not a whole number ends the add without a message.
            if (InputBox.ShowDialog("Quantity to print", "Add " + Path.GetFileName(partFolder), InputBox.Icon.Question, InputBox.Buttons.OKCancel, InputBox.Type.TextBox, null) != DialogResult.OK
                || !int.TryParse(InputBox.ResultValue, out int quantity))
            { return; }
            // Any text is accepted as the material, empty included. It must match cell 7 exactly
            // for a later add to merge into the same row.
            if (InputBox.ShowDialog("Material to print from", "Add " + Path.GetFileName(partFolder), InputBox.Icon.Question, InputBox.Buttons.OKCancel, InputBox.Type.TextBox, null) != DialogResult.OK)
            { return; }
            AddPartToPrintQue(Path.GetFileName(partFolder), quantity, InputBox.ResultValue);
        }

        /// <summary>
        /// Each save button writes its grid to the same file its Load method reads.
        /// </summary>
        private void tsbSaveCSVFilePurchasing_Click(object sender, EventArgs e)
        {
            frmMain.main.SaveCsvFile(DGVParts2Order, GetCSVPath(PrintQuePath));
        }

        private void TSBSaveToPartsOrdered_Click(object sender, EventArgs e)
        {
            frmMain.main.SaveCsvFile(DGVPartsOrdered, GetCSVPath(PrintQueOrderedPath));
        }

        private void TSBSaveToPartsReceived_Click(object sender, EventArgs e)
        {
            frmMain.main.SaveCsvFile(DGVPartsReceived, GetCSVPath(PrintQueReceivedPath));
        }

        /// <summary>
        /// Each reload button refills its grid from its file, which replaces the rows shown with
        /// what was last saved.
        /// </summary>
        private void reloadBtn2_Click(object sender, EventArgs e)
        {
            LoadPartOnOrderList();
        }

        private void reloadButton_Click(object sender, EventArgs e)
        {
            LoadOrderList();
        }

        private void reloadPartsReceivedBtn_Click(object sender, EventArgs e)
        {
            LoadPartsReceivedList();
        }
    }
}
