/*
 * Checks the main window's startup state, the round trip of a CSV file through a grid, and that
 * the component folder set in one window is read by the next one. The folder test saves the
 * registry setting and restores it in finally.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace SurferBuddy.Tests
{
    [Collection("UI")]
    public class StartTests
    {
        [Fact]
        public void MainWindowStartsWithItsServices()
        {
            using (frmMain form = new frmMain())
            {
                // The constructor makes the new window the static frmMain.main.
                Assert.Same(form, frmMain.main);
                // The app data folder exists once the constructor returns.
                Assert.True(Directory.Exists(form.appDataPath));
                Assert.NotNull(form.Controls.Find("pnlPreview", true)[0]);
                Assert.True(form.NUDMaxColumnWidth.Value > 0);
            }
        }

        [Fact]
        public void CsvFileLoadsAndSavesTheSameFile()
        {
            using (TempFolder temp = new TempFolder())
            using (frmMain form = new frmMain())
            {
                string path = temp.Path("list.csv");
                // The empty last field of "P2,1," must survive the load and save unchanged.
                File.WriteAllLines(path, new[] { "Part,Qty,Material", "P1,2,PLA", "P2,1," });
                DataGridView grid = new DataGridView();
                // A bound DataGridView gets its BindingContext from its parent form; without one
                // it builds no rows from its DataSource.
                form.Controls.Add(grid);
                form.LoadCsvFile(grid, path);
                string copy = temp.Path("copy.csv");
                form.SaveCsvFile(grid, copy);
                Assert.Equal(File.ReadAllLines(path), File.ReadAllLines(copy));

                // A missing file gives an empty bound table, not an exception.
                form.LoadCsvFile(grid, temp.Path("missing.csv"));
                DataTable table = (DataTable)grid.DataSource;
                Assert.Equal(0, table.Rows.Count);
            }
        }

        [Fact]
        public void ComponentFolderIsKeptForTheNextStart()
        {
            string before = RegSettings.SurferBuddy["ComponentFolder"];
            try
            {
                using (TempFolder temp = new TempFolder())
                {
                    using (frmMain form = new frmMain())
                    {
                        // The first window is disposed before the second is created, so the second
                        // must read the folder back from the stored setting.
                        form.SetComponentFolder(temp.Root);
                    }
                    using (frmMain form = new frmMain())
                    {
                        Assert.Equal(temp.Root, form.CurrentFolder);
                    }
                }
            }
            finally
            {
                RegSettings.SurferBuddy["ComponentFolder"] = before;
            }
        }
    }
}
