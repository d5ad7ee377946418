/*
 * Exercises the print queue panel of the main window on a temporary component folder. WithPrintQue
 * makes part folders P-100 and P-200, each with a Properties file holding an XML-serialized string
 * array. It can seed the queue file before the folder is set, then runs the test body and restores
 * the registry setting. The other helpers press toolbar buttons by name, read grid columns, read
 * the last field of a part's purchase history, answer InputBoxes, and raise protected click
 * events. From the header, column 0 is Qty, 1 the part number, 7 Status ?, 8 Date Ordered and 9
 * URL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using SurferBuddy.Controls;
using SurferBuddy.Panels;
using Xunit;

namespace SurferBuddy.Tests
{
    /// <summary>
    /// The print queue on a component folder holding the part folders P-100 and P-200.
    /// </summary>
    [Collection("UI")]
    public class PrintQueTests
    {
        /// <summary>
        /// Lines given in printQue are written to the queue file before the folder is set, so that
        /// list is loaded from a file.
        /// </summary>
        private static void WithPrintQue(Action<frmMain, PrintQuePanel, TempFolder> test, params string[] printQue)
        {
            string before = RegSettings.SurferBuddy["ComponentFolder"];
            try
            {
                using (TempFolder temp = new TempFolder())
                using (frmMain form = new frmMain())
                {
                    foreach (string part in new[] { "P-100", "P-200" })
                    {
                        Directory.CreateDirectory(temp.Path(part));
                        using (FileStream file = File.Create(Path.Combine(temp.Path(part), "Properties")))
                        {
                            // Each part's properties are {number, "Part " + number}; the queue's
                            // Description column later shows "Part P-100".
                            new XmlSerializer(typeof(string[])).Serialize(file, new[] { part, "Part " + part });
                        }
                    }
                    if (printQue.Length > 0) File.WriteAllLines(temp.Path(PrintQuePanel.PrintQuePath), printQue);
                    form.Show();
                    // The folder is set after Show, and all three lists load from it.
                    form.SetComponentFolder(temp.Root);
                    test(form, form.printQuePanel, temp);
                }
            }
            finally
            {
                RegSettings.SurferBuddy["ComponentFolder"] = before;
            }
        }

        private static ToolStripItem Button(PrintQuePanel panel, string strip, string name)
        {
            // Searches all nested controls. [0] throws if no strip has that name, and Items[name]
            // gives null when no item does.
            return ((ToolStrip)panel.Controls.Find(strip, true)[0]).Items[name];
        }

        private static string[] Column(DataGridView grid, int column)
        {
            // The placeholder new-row line is left out. Convert.ToString turns null and DBNull
            // into "".
            return grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => Convert.ToString(r.Cells[column].Value)).ToArray();
        }

        private static string[] History(TempFolder temp, string part)
        {
            // Skips the header line and keeps the last comma field, which keeps its quotes, e.g.
            // "\"Request\"".
            return File.ReadAllLines(Path.Combine(temp.Path(part), "PurchaseHistory.csv")).Skip(1).Select(l => l.Split(',').Last()).ToArray();
        }

        /// <summary>
        /// Answers the next InputBoxes with the given texts.
        /// </summary>
        private static void Answer(params string[] answers)
        {
            Queue<string> queue = new Queue<string>(answers);
            // The timer disposes itself after the last answer, so callers need not hold it;
            // answers go in call order across several boxes.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Controls.Find("textBox", false).Length > 0);
                if (box == null) return;
                box.Controls.Find("textBox", false)[0].Text = queue.Dequeue();
                box.DialogResult = DialogResult.OK;
                if (queue.Count == 0) timer.Dispose();
            };
            timer.Start();
        }

        /// <summary>
        /// Raises a control's Click, as a mouse click on it does.
        /// </summary>
        private class Clicker : Control
        {
            public static void Click(Control control)
            {
                // InvokeOnClick is protected on Control, so a throwaway subclass is used to raise
                // another control's Click; here it reaches a ContextMenuStrip.
                using (Clicker clicker = new Clicker()) clicker.InvokeOnClick(control, EventArgs.Empty);
            }
        }

        private static void DoubleClick(DataGridView grid)
        {
            // OnMouseDoubleClick is protected, so it is called through reflection, as a left
            // double-click at (5, 5).
            typeof(Control).GetMethod("OnMouseDoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0) });
        }

        private static void SelectRows(DataGridView grid, params int[] rows)
        {
            // Clearing first leaves exactly the listed rows selected.
            grid.ClearSelection();
            foreach (int row in rows) grid.Rows[row].Selected = true;
        }

        [Fact]
        public void AddingThePartTwiceWithTheSameMaterialMergesTheQuantity()
        {
            WithPrintQue((form, panel, temp) =>
            {
                // With P-100's folder open, the add button works on that part and asks for
                // quantity and material.
                form.OpenFolder(temp.Path("P-100"));
                // Two clicks take two pairs: 3 PLA, then 2 PLA.
                Answer("3", "PLA", "2", "PLA");
                Button(panel, "PartsToOrderToolStrip", "toolStripButton52").PerformClick();
                Button(panel, "PartsToOrderToolStrip", "toolStripButton52").PerformClick();
                panel.AddPartToPrintQue("P-100", 1, "PETG");

                string[] rows = Column(panel.DGVParts2Order, 0).Zip(Column(panel.DGVParts2Order, 7), (q, m) => q + " " + m).ToArray();
                // The same material merges 3 + 2 into 5 PLA, while PETG stays a separate row of 1.
                Assert.Equal(new[] { "1 PETG", "5 PLA" }, rows.OrderBy(r => r));
                // Every add writes one Request line to the history, merged adds included.
                Assert.Equal(new[] { "\"Request\"", "\"Request\"", "\"Request\"" }, History(temp, "P-100"));
                string[] file = File.ReadAllLines(temp.Path("PrintQue.csv"));
                Assert.Equal("Qty,GEPart#,Description,Date Entered,Raw Mat Order Date,Due Date,Date Reqrd,Status ?,Date Ordered,URL", file[0]);
                // Rows are written in header order. The status column holds the material, Date
                // Ordered is empty and the URL field reads URL.
                Assert.Contains(file, l => l.StartsWith("5,P-100,Part P-100,") && l.EndsWith(",PLA,,URL"));

                // The list was loaded from a file, so its watcher reloads it after each save: rounds of
                // add, +, - and save, each left a second for its reload, keep the list and its file whole.
                DataGridView grid = panel.DGVParts2Order;
                for (int round = 1; round <= 3; round++)
                {
                    // Each round adds 1 PLA to the merged row. + and − both act on row 0, so they
                    // cancel out whichever row that is, and the PLA row ends at 5 + round.
                    Answer("1", "PLA");
                    Button(panel, "PartsToOrderToolStrip", "toolStripButton52").PerformClick();
                    grid.CurrentCell = grid.Rows[0].Cells[0];
                    Button(panel, "PartsToOrderToolStrip", "toolStripButtonIncreement").PerformClick();
                    grid.CurrentCell = grid.Rows[0].Cells[0];
                    Button(panel, "PartsToOrderToolStrip", "toolStripButtonDecreement").PerformClick();
                    Button(panel, "PartsToOrderToolStrip", "tsbSaveCSVFilePurchasing").PerformClick();
                    // Pumps messages for 1.2 s so the watcher's reload runs before the checks.
                    for (DateTime end = DateTime.Now.AddSeconds(1.2); DateTime.Now < end; System.Threading.Thread.Sleep(10)) Application.DoEvents();
                    // Still exactly 10 columns, so no reload added a second set of columns.
                    Assert.Equal(10, grid.Columns.Count);
                    Assert.Equal(new[] { "1 PETG", (5 + round) + " PLA" }, Column(grid, 0).Zip(Column(grid, 7), (q, m) => q + " " + m).OrderBy(r => r));
                    // The header plus two rows.
                    Assert.Equal(3, File.ReadAllLines(temp.Path("PrintQue.csv")).Length);
                }
                // A change from outside is still reloaded.
                File.WriteAllLines(temp.Path("PrintQue.csv"), File.ReadAllLines(temp.Path("PrintQue.csv")).Take(2));
                // Rows.Count counts the new-row line, so two means one data row is left.
                ControlEvents.WaitFor(() => grid.Rows.Count <= 2, 2);
                Assert.Single(Column(grid, 1));
            }, "Qty,GEPart#,Description,Date Entered,Raw Mat Order Date,Due Date,Date Reqrd,Status ?,Date Ordered,URL");
        }

        [Fact]
        public void RowsGoToAPrinterAndAreThenReceived()
        {
            // No seed lines are given, so there is no queue file and all three lists start empty.
            WithPrintQue((form, panel, temp) =>
            {
                // A double-click in the empty list opens nothing and raises no error.
                DoubleClick(panel.DGVPartsOrdered);
                panel.AddPartToPrintQue("P-200", 1, "PLA");
                panel.AddPartToPrintQue("P-100", 2, "PLA");
                // Moving row 0 sends P-100, so P-100, added last, is the first row.
                SelectRows(panel.DGVParts2Order, 0);
                ToolStripDropDownItem printers = (ToolStripDropDownItem)Button(panel, "PartsToOrderToolStrip", "TSMI3dPrinterList");
                // The drop-down is opened before its items are read and clicked.
                printers.ShowDropDown();
                Assert.Equal("Hydra 21", printers.DropDownItems[0].Text);
                printers.DropDownItems[1].PerformClick();

                Assert.Equal(new[] { "P-200" }, Column(panel.DGVParts2Order, 1));
                Assert.Equal(new[] { "P-100" }, Column(panel.DGVPartsOrdered, 1));
                // The ordered row's status column takes the chosen printer's name, and Date
                // Ordered takes today as MM/dd/yyyy.
                Assert.Equal("System 30M", panel.DGVPartsOrdered.Rows[0].Cells[7].Value);
                Assert.Equal(DateTime.Now.ToString("MM/dd/yyyy"), panel.DGVPartsOrdered.Rows[0].Cells[8].Value);
                // The URL column gets the browser's current address.
                Assert.Equal(Convert.ToString(form.ChromeBrowser.Url), Column(panel.DGVPartsOrdered, 9)[0]);
                // Each file holds its header plus one row.
                Assert.Equal(2, File.ReadAllLines(temp.Path("PrintQueOrdered.csv")).Length);
                Assert.Equal(2, File.ReadAllLines(temp.Path("PrintQue.csv")).Length);
                Assert.Equal(new[] { "\"Request\"", "\"Purchase\"" }, History(temp, "P-100"));
                panel.DGVPartsOrdered.CurrentCell = panel.DGVPartsOrdered.Rows[0].Cells["Due Date"];
                // Double-clicking a Due Date cell opens exactly one DatePicker form, which is
                // closed without picking a date.
                DoubleClick(panel.DGVPartsOrdered);
                Application.OpenForms.OfType<DatePicker>().Single().Close();

                SelectRows(panel.DGVPartsOrdered, 0);
                // Clicking the ordered list's context menu moves the selected row to the received
                // list and adds a Receive history line.
                Clicker.Click(panel.DGVPartsOrdered.ContextMenuStrip);

                Assert.Empty(Column(panel.DGVPartsOrdered, 1));
                Assert.Equal(new[] { "System 30M" }, Column(panel.DGVPartsReceived, 7));
                Assert.Equal(2, File.ReadAllLines(temp.Path("PrintQueReceived.csv")).Length);
                Assert.Single(File.ReadAllLines(temp.Path("PrintQueOrdered.csv")));
                Assert.Equal(new[] { "\"Request\"", "\"Purchase\"", "\"Receive\"" }, History(temp, "P-100"));
            });
        }

        [Fact]
        public void PlusMinusAndDeleteChangeTheListAndSaveIt()
        {
            WithPrintQue((form, panel, temp) =>
            {
                panel.AddPartToPrintQue("P-100", 1, "PLA");
                panel.AddPartToPrintQue("P-200", 1, "PLA");
                DataGridView grid = panel.DGVParts2Order;
                grid.CurrentCell = grid.Rows[0].Cells[0];
                // + raises the current row's quantity from 1 to 2.
                Button(panel, "PartsToOrderToolStrip", "toolStripButtonIncreement").PerformClick();
                Assert.Equal(new[] { "2", "1" }, Column(grid, 0));
                grid.CurrentCell = grid.Rows[1].Cells[0];
                // − on a quantity of 1 removes P-200's row. The change is saved at once, so the
                // file's last line is P-100 with 2.
                Button(panel, "PartsToOrderToolStrip", "toolStripButtonDecreement").PerformClick();
                Assert.Equal(new[] { "P-100" }, Column(grid, 1));
                Assert.StartsWith("2,P-100,", File.ReadAllLines(temp.Path("PrintQue.csv")).Last());

                // On the new-row line the buttons leave the list alone.
                grid.ClearSelection();
                // Only the new-row line is selected, so − and delete find no data row to change.
                grid.Rows[grid.Rows.Count - 1].Cells[0].Selected = true;
                Button(panel, "PartsToOrderToolStrip", "toolStripButtonDecreement").PerformClick();
                Button(panel, "PartsToOrderToolStrip", "toolStripButton81").PerformClick();
                Assert.Equal(new[] { "P-100" }, Column(grid, 1));

                grid.CurrentCell = grid.Rows[0].Cells[1];
                // Delete on P-100's row empties the list and leaves only the header in the file.
                Button(panel, "PartsToOrderToolStrip", "toolStripButton81").PerformClick();
                Assert.Empty(Column(grid, 1));
                Assert.Single(File.ReadAllLines(temp.Path("PrintQue.csv")));
            });
        }

        [Fact]
        public void ColumnsWithLongValuesAreCutToTheLargestWidth()
        {
            WithPrintQue((form, panel, temp) =>
            {
                // An 80-character status is cut to the largest width of 60, while Qty stays
                // narrower than that.
                form.NUDMaxColumnWidth.Value = 60;
                panel.AddPartToPrintQue("P-100", 1, new string('M', 80));
                DataGridViewColumnCollection columns = panel.DGVParts2Order.Columns;
                Assert.Equal(60, columns["Status ?"].Width);
                Assert.InRange(columns["Qty"].Width, 1, 59);
            });
        }

        [Fact]
        public void SaveButtonsWriteEachGridToItsFile()
        {
            WithPrintQue((form, panel, temp) =>
            {
                // Written after the lists were loaded from the empty folder, so no file watcher reloads them.
                string[] files = { PrintQuePanel.PrintQuePath, PrintQuePanel.PrintQueOrderedPath, PrintQuePanel.PrintQueReceivedPath };
                foreach (string file in files)
                {
                    // Each file gets a two-column header and one row, whose first cell is
                    // overwritten below.
                    File.WriteAllLines(temp.Path(file), new[] { "Qty,GEPart#", "1," + file });
                }
                // LoadData reads the three files again.
                panel.LoadData();
                panel.DGVParts2Order.Rows[0].Cells[0].Value = "7";
                panel.DGVPartsOrdered.Rows[0].Cells[0].Value = "8";
                panel.DGVPartsReceived.Rows[0].Cells[0].Value = "9";
                Button(panel, "PartsToOrderToolStrip", "tsbSaveCSVFilePurchasing").PerformClick();
                Button(panel, "toolStrip10", "TSBSaveToPartsOrdered").PerformClick();
                Button(panel, "toolStrip11", "TSBSaveToPartsReceived").PerformClick();

                // Each save button writes only its own grid to its own file.
                Assert.Equal(new[] { "7", "8", "9" }, files.Select(f => File.ReadAllLines(temp.Path(f))[1].Split(',')[0]));
                // GetParts2OrderFileName uses backslashes, which are turned into '/' before
                // comparing it with temp.Path.
                Assert.Equal(temp.Path(PrintQuePanel.PrintQuePath), form.GetParts2OrderFileName().Replace('\\', '/'));
            });
        }
    }
}
