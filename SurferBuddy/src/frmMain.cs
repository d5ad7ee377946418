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
            // A preview shows on its tab, as quick view and the apps' URL do on theirs.
            pnlPreview.ControlAdded += (s, e) => tabControl1.SelectedTab = tabPreview;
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
            AddPartImagesToGallery(folder);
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

        public PreviewControls.ChromeViewPanel ChromeBrowser;

        private void CreateBrowserTab()
        {
            ChromeBrowser = new PreviewControls.ChromeViewPanel();
            ChromeBrowser.Dock = DockStyle.Fill;
            tabBrowser.Controls.Add(ChromeBrowser);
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

        private CarouselControl carousel;
        private ImagePane imagePane;
        private string galleryFolder;

        private void CreateGalleryTabs()
        {
            carousel = new CarouselControl();
            carousel.SelectPart = SelectPart;
            carousel.OpenFile = ShowInQuickView;
            tabGallery.Controls.Add(carousel);
            imagePane = new ImagePane { Dock = DockStyle.Fill };
            tabQuickView.Controls.Add(imagePane);
        }

        /// <summary>
        /// Adds the images of a part folder (one holding a Properties file) to the gallery with its
        /// part number and description. Only when the browser moves to another folder: OpenFolder
        /// also lists the same folder again after every action.
        /// </summary>
        private void AddPartImagesToGallery(string folder)
        {
            if (folder == galleryFolder) return;
            galleryFolder = folder;
            string properties = Path.Combine(folder, "Properties");
            if (!File.Exists(properties)) return;
            string[] part = DeSerializeArray(properties);
            // Each image goes in at the current place, pushing the others right: the last one
            // added is shown first, so they are added backwards.
            foreach (string file in Directory.GetFiles(folder).OrderByDescending(f => f))
            {
                if (new FileType(GroupTypes.File, file).PreviewType == typeof(PreviewControls.ImagePreview))
                {
                    carousel.AddImage(file, part[0], part[1]);
                }
            }
        }

        /// <summary>
        /// Selects the part's folder (the part number is its name) in the component folder.
        /// </summary>
        private void SelectPart(string part)
        {
            OpenFolder(RegSettings.SurferBuddy["ComponentFolder"]);
            foreach (DocExpListViewItem item in lvFiles.Items)
            {
                if (item.FileType.Group.GroupType == GroupTypes.Folder && item.Text == part)
                {
                    item.Selected = true;
                    item.EnsureVisible();
                    lvFiles.Focus();
                }
            }
        }

        private void ShowInQuickView(string path)
        {
            tabControl1.SelectedTab = tabQuickView;
            // Under Mono the wheel goes to the focused control (and on to its parents), not to
            // the one under the mouse.
            imagePane.Focus();
            imagePane.Image = Image.FromFile(path);
        }

        #endregion

        #region Apps

        private Panel pnlApps;

        private string AppsFile
        {
            get { return Path.Combine(appDataPath, "apps.csv"); }
        }

        /// <summary>
        /// One AppItem row per line of apps.csv (key,label,path,url), under an Add button.
        /// </summary>
        private void CreateAppsTab()
        {
            pnlApps = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
            Button btnAddApp = new Button { Text = "Add", Dock = DockStyle.Top, Height = 40 };
            btnAddApp.Click += (s, e) =>
            {
                AddAppItem(new Panels.AppItemObject());
                SaveApps();
            };
            tabApps.Controls.Add(pnlApps);
            tabApps.Controls.Add(btnAddApp);
            if (!File.Exists(AppsFile)) return;
            foreach (string[] fields in new CsvFile(AppsFile).Load().Where(f => f.Length >= 4))
            {
                AddAppItem(new Panels.AppItemObject(fields[0], fields[1], fields[2], fields[3]));
            }
        }

        private void AddAppItem(Panels.AppItemObject setting)
        {
            Panels.AppItem item = new Panels.AppItem { Dock = DockStyle.Top };
            item.SetSetting(setting);
            // Rows made with Add and a typed path share the key "": the row deletes itself.
            item.OnDeleteItem = key => OnDeleteItem(item);
            item.OpenWebBrowserWithURL = OpenWebBrowserWithURL;
            // After the item's own handler, which copies the text into its setting.
            item.textBoxEXELocation.TextChanged += (s, e) => SaveApps();
            pnlApps.Controls.Add(item);
            // Docked rows stack in reverse z-order: to the front keeps the newest at the bottom.
            item.BringToFront();
        }

        private void OnDeleteItem(Panels.AppItem item)
        {
            pnlApps.Controls.Remove(item);
            item.Dispose();
            SaveApps();
        }

        /// <summary>
        /// The rows from the top down.
        /// </summary>
        private IEnumerable<Panels.AppItem> AppItems
        {
            get { return pnlApps.Controls.Cast<Panels.AppItem>().Reverse(); }
        }

        private void SaveApps()
        {
            new CsvFile(AppsFile).Save(AppItems.Select(i => new[] { i.setting.ToString() }).ToList());
        }

        private void OpenWebBrowserWithURL(string url)
        {
            ChromeBrowser.Url = url;
            tabControl1.SelectedTab = tabBrowser;
        }

        #endregion

        #region Language

        private Languages.MultiLangProvider multiLang;
        private ToolStripMenuItem saveBaseLanguageMenuItem;

        private void CreateLanguageMenu()
        {
            saveBaseLanguageMenuItem = new ToolStripMenuItem("Write English base file", null, (s, e) =>
            {
                string file = Path.Combine(multiLang.LangFolder, "English.txt");
                multiLang.SaveAllOriginalTextToFile(file);
                TALK("Written: " + file);
            });
            languageToolStripMenuItem.DropDownItems.Add(saveBaseLanguageMenuItem);
            // The window's texts are read once it is complete, so the other menus and tabs are in.
            Load += (s, e) => FillLanguageMenu();
        }

        private void FillLanguageMenu()
        {
            multiLang = new Languages.MultiLangProvider(new List<Form> { this }, "Language");
            int index = 0;
            foreach (string language in new[] { "English" }.Concat(multiLang.Languages))
            {
                languageToolStripMenuItem.DropDownItems.Insert(index++, new ToolStripMenuItem(language, null, (s, e) =>
                {
                    multiLang.TextLanguage = language;
                    multiLang.ToolTipLanguage = language;
                }));
            }
            languageToolStripMenuItem.DropDownItems.Insert(index, new ToolStripSeparator());
        }

        #endregion

        #region Git

        private readonly GitManager gitManager = new GitManager();

        private void CreateGitMenu()
        {
            gitToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]
            {
                new ToolStripMenuItem("Clone...", null, (s, e) => GitClone()) { ToolTipText = "Clone a repository into the empty component folder" },
                new ToolStripMenuItem("Pull", null, (s, e) => GitPull()) { ToolTipText = "Merge the remote's changes into the component folder" },
                new ToolStripMenuItem("Commit...", null, (s, e) => GitCommit()) { ToolTipText = "Commit all changes of the component folder" },
                new ToolStripMenuItem("Push", null, (s, e) => RunGit(git => git.Push())) { ToolTipText = "Send the commits to the remote" },
            });
        }

        /// <summary>
        /// Asks one line through the InputBox; false when cancelled.
        /// </summary>
        private static bool AskGit(string message, out string answer)
        {
            bool ok = CustomTools.InputBox.ShowDialog(message, "Git", CustomTools.InputBox.Icon.Question, CustomTools.InputBox.Buttons.OKCancel, CustomTools.InputBox.Type.TextBox, null) == DialogResult.OK;
            answer = CustomTools.InputBox.ResultValue;
            return ok;
        }

        private void GitClone()
        {
            if (!AskGit("Repository URL to clone into the component folder:", out string url)) return;
            RunGit(git => git.Clone(url));
        }

        private void GitCommit()
        {
            if (AskGit("Commit message:", out string message) && AskGit("Author name:", out string name)
                && AskGit("Author e-mail:", out string email) && AskGit("Password for push (empty if none):", out string password))
            {
                RunGit(git => git.Commit(message, name, email, password));
            }
        }

        private void GitPull()
        {
            // Pull signs its merge with the author of the last commit: ask one if none was given yet.
            if (gitManager.userName == null)
            {
                if (!AskGit("Author name:", out string name) || !AskGit("Author e-mail:", out string email)) return;
                gitManager.userName = name;
                gitManager.userEmail = email;
            }
            RunGit(git => git.Pull());
        }

        /// <summary>
        /// Runs a GitManager job on the component folder and tells the user what it reported.
        /// </summary>
        private void RunGit(System.Action<GitManager> job)
        {
            gitManager.repoPath = RegSettings.SurferBuddy["ComponentFolder"];
            TextWriter console = Console.Out;
            StringWriter report = new StringWriter();
            Console.SetOut(report);
            try
            {
                job(gitManager);
            }
            finally
            {
                Console.SetOut(console);
            }
            console.Write(report);
            TALK(report.ToString().Trim());
            if (Directory.Exists(currentFolder)) OpenFolder(currentFolder);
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
