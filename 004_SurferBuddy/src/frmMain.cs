using SurferBuddy.Attributes;
using SurferBuddy.Controls;
using SurferBuddy.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Action = SurferBuddy.AbstractClasses.Action;

namespace SurferBuddy
{
    /// <summary>
    /// The main window: the file browser on the left, the tabs on the right.
    /// </summary>
    public partial class frmMain : Form
    {
        public static frmMain main;
        public string appDataPath;

        private string currentFolder = "";
        private List<ActionType> actionTypes;
        private readonly Dictionary<GroupTypes, ListViewGroup> groups = new Dictionary<GroupTypes, ListViewGroup>();

        public frmMain()
        {
            // Set before the controls are made: their field initializers read them.
            main = this;
            appDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SurferBuddy");
            Directory.CreateDirectory(appDataPath);

            InitializeComponent();

            foreach (GroupTypes groupType in new[] { GroupTypes.Drive, GroupTypes.FolderUp, GroupTypes.Folder, GroupTypes.File })
            {
                groups[groupType] = new ListViewGroup(groupType.ToString(), groupType.ToString());
                lvFiles.Groups.Add(groups[groupType]);
            }
            actionTypes = FindActionTypes();
            CreateBrowserTab();
            CreatePrintQueTab();
            CreateGalleryTabs();
            CreateAppsTab();
            CreateLanguageMenu();
            CreateGitMenu();

            string componentFolder = RegSettings.SurferBuddy["ComponentFolder"];
            OpenFolder(Directory.Exists(componentFolder) ? componentFolder : Environment.GetFolderPath(Environment.SpecialFolder.UserProfile));
        }

        /// <summary>
        /// Every Action subclass with its ActionAttributes, as ActionTypes.
        /// </summary>
        private static List<ActionType> FindActionTypes()
        {
            return typeof(Action).Assembly.GetTypes()
                .Where(t => t.IsSubclassOf(typeof(Action)) && !t.IsAbstract)
                .SelectMany(t => t.GetCustomAttributes(typeof(ActionAttributes), false).Cast<ActionAttributes>()
                    .Select(a => new ActionType(a.ActionName, t, a.IsDefaultAction) { ActionsGroupTypes = a.ActionsGroupTypes.ToList() }))
                .OrderBy(a => a.ActionName)
                .ToList();
        }

        #region File browser

        public string CurrentFolder { get { return currentFolder; } }

        /// <summary>
        /// Lists the drives, the folder above, the folders and the files of folder.
        /// </summary>
        public void OpenFolder(string folder)
        {
            currentFolder = folder;
            lvFiles.BeginUpdate();
            lvFiles.Items.Clear();
            imageListFiles.Images.Clear();
            foreach (DriveInfo drive in DriveInfo.GetDrives().Where(d => d.DriveType == DriveType.Fixed || d.DriveType == DriveType.Removable || d.DriveType == DriveType.Network || d.DriveType == DriveType.CDRom))
            {
                AddEntry(drive.Name, drive.RootDirectory.FullName, GroupTypes.Drive);
            }
            DirectoryInfo parent = Directory.GetParent(folder.TrimEnd('/', '\\').Length == 0 ? folder : folder.TrimEnd('/', '\\'));
            if (parent != null)
            {
                AddEntry("..", parent.FullName, GroupTypes.FolderUp);
            }
            foreach (string dir in Directory.GetDirectories(folder).OrderBy(d => d))
            {
                AddEntry(Path.GetFileName(dir), dir, GroupTypes.Folder);
            }
            foreach (string file in Directory.GetFiles(folder).OrderBy(f => f))
            {
                AddEntry(Path.GetFileName(file), file, GroupTypes.File);
            }
            lvFiles.EndUpdate();
            Text = "SurferBuddy - " + folder;
        }

        private void AddEntry(string text, string path, GroupTypes groupType)
        {
            DocExpListViewItem item = new DocExpListViewItem(text, groups[groupType]);
            item.Path = path;
            item.FileType = new FileType(groupType, path);
            imageListFiles.Images.Add(ShellIcon.GetSmallIcon(path));
            item.ImageIndex = imageListFiles.Images.Count - 1;
            lvFiles.Items.Add(item);
        }

        public DocExpListViewItem SelectedEntry
        {
            get { return lvFiles.SelectedItems.Count > 0 ? lvFiles.SelectedItems[0] as DocExpListViewItem : null; }
        }

        private void lvFiles_DoubleClick(object sender, EventArgs e)
        {
            DocExpListViewItem item = SelectedEntry;
            if (item == null) return;
            if (item.FileType.Group.GroupType == GroupTypes.File)
            {
                ActionType defaultAction = actionTypes.FirstOrDefault(a => a.IsDefaultAction && a.ActionsGroupTypes.Contains(GroupTypes.File));
                if (defaultAction != null) RunAction(defaultAction, item);
            }
            else if (Directory.Exists(item.Path))
            {
                OpenFolder(item.Path);
            }
        }

        private void lvFiles_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right) return;
            DocExpListViewItem item = lvFiles.GetItemAt(e.X, e.Y) as DocExpListViewItem;
            if (item == null) return;
            item.Selected = true;
            cmsActions.Items.Clear();
            foreach (ActionType actionType in actionTypes.Where(a => a.ActionsGroupTypes.Contains(item.FileType.Group.GroupType)))
            {
                cmsActions.Items.Add(actionType.ActionName, null, (s, a) => RunAction(actionType, item));
            }
            cmsActions.Show(lvFiles, e.Location);
        }

        /// <summary>
        /// Runs the action on the entry, then lists the folder again.
        /// </summary>
        public void RunAction(ActionType actionType, DocExpListViewItem item)
        {
            Action action = (Action)Activator.CreateInstance(actionType.Action);
            action.DoAction(item.Path, item.FileType, this);
            if (Directory.Exists(currentFolder)) OpenFolder(currentFolder);
        }

        #endregion

        #region Settings

        private void componentFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = RegSettings.SurferBuddy["ComponentFolder"];
                if (dialog.ShowDialog() == DialogResult.OK && Directory.Exists(dialog.SelectedPath))
                {
                    SetComponentFolder(dialog.SelectedPath);
                }
            }
        }

        public void SetComponentFolder(string folder)
        {
            RegSettings.SurferBuddy["ComponentFolder"] = folder;
            OpenFolder(folder);
            LoadPrintQue();
            TALK("Component folder: " + folder);
        }

        #endregion

        #region Browser

        public PreviewControls.ChromeViewPanel ChromBrowser;

        private void CreateBrowserTab()
        {
            ChromBrowser = new PreviewControls.ChromeViewPanel();
            ChromBrowser.Dock = DockStyle.Fill;
            tabBrowser.Controls.Add(ChromBrowser);
        }

        #endregion

        #region Print queue

        public Panels.PrintQuePanel printQuePanel;

        /// <summary>
        /// The print queue panel in its tab; its lists load once the component folder exists.
        /// </summary>
        private void CreatePrintQueTab()
        {
            printQuePanel = new Panels.PrintQuePanel { Dock = DockStyle.Fill };
            tabPrintQue.Controls.Add(printQuePanel);
            // Under Mono a grid whose columns size themselves fails each time it binds its table (the
            // panel sizes them after each change), and no text taller than its row is drawn.
            foreach (DataGridView grid in new DataGridView[] { printQuePanel.DGVParts2Order, printQuePanel.DGVPartsOrdered, printQuePanel.DGVPartsReceived })
            {
                grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
                grid.RowTemplate.Height = grid.AlternatingRowsDefaultCellStyle.Font.Height + 9;
            }
            LoadPrintQue();
        }

        private void LoadPrintQue()
        {
            if (Directory.Exists(RegSettings.SurferBuddy["ComponentFolder"])) printQuePanel.LoadData();
        }

        /// <summary>
        /// The to-print list's file in the component folder.
        /// </summary>
        public string GetParts2OrderFileName()
        {
            return printQuePanel.GetCSVPath(Panels.PrintQuePanel.PrintQuePath);
        }

        #endregion

        #region Gallery and quick view

        private void CreateGalleryTabs()
        {
        }

        #endregion

        #region Apps

        private void CreateAppsTab()
        {
        }

        #endregion

        #region Language

        private void CreateLanguageMenu()
        {
        }

        #endregion

        #region Git

        private void CreateGitMenu()
        {
        }

        #endregion

        #region Services for the panels

        /// <summary>
        /// Tells the user, in the status bar.
        /// </summary>
        public void TALK(string text)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => TALK(text)));
                return;
            }
            toolStripStatusLabel1.Text = text;
        }

        /// <summary>
        /// Shows a balloon from the tray icon; callable from any thread.
        /// </summary>
        public void ShowBalloonText(string text)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => ShowBalloonText(text)));
                return;
            }
            notifyIcon1.ShowBalloonTip(3000, "SurferBuddy", text, ToolTipIcon.Info);
        }

        /// <summary>
        /// Loads the CSV file (first row: the column names) into a DataTable shown by the grid.
        /// A missing or empty file gives an empty table.
        /// </summary>
        public void LoadCsvFile(DataGridView grid, string path)
        {
            if (grid.InvokeRequired)
            {
                grid.Invoke(new MethodInvoker(() => LoadCsvFile(grid, path)));
                return;
            }
            DataTable table = new DataTable();
            if (File.Exists(path))
            {
                List<string[]> rows = new CsvFile(path).Load();
                if (rows.Count > 0)
                {
                    foreach (string name in rows[0])
                    {
                        table.Columns.Add(name);
                    }
                    foreach (string[] row in rows.Skip(1))
                    {
                        table.Rows.Add(row.Take(table.Columns.Count).ToArray<object>());
                    }
                }
            }
            grid.DataSource = table;
            // Mono's grid does not follow columns added to its table later (the print queue gives an
            // empty list its columns): it is bound to the table again then.
            table.Columns.CollectionChanged += (s, e) => { if (grid.DataSource == table) { grid.DataSource = null; grid.DataSource = table; } };
            if (grid is SuferbuffdyDataGrid watchedGrid)
            {
                watchedGrid.DataSourceCSVFile = path;
            }
        }

        /// <summary>
        /// Writes the grid's column names and rows (not the new-row line) to the CSV file.
        /// </summary>
        public void SaveCsvFile(DataGridView grid, string path)
        {
            List<string[]> lines = new List<string[]>();
            lines.Add(grid.Columns.Cast<DataGridViewColumn>().Select(c => string.IsNullOrEmpty(c.DataPropertyName) ? c.Name : c.DataPropertyName).ToArray());
            foreach (DataGridViewRow row in grid.Rows)
            {
                if (row.IsNewRow) continue;
                lines.Add(row.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)).ToArray());
            }
            new CsvFile(path).Save(lines);
        }

        /// <summary>
        /// Reads a part's Properties file: [0] the part number, [1] the description.
        /// </summary>
        public static string[] DeSerializeArray(string path)
        {
            using (FileStream stream = File.OpenRead(path))
            {
                return (string[])new XmlSerializer(typeof(string[])).Deserialize(stream);
            }
        }

        #endregion
    }
}
