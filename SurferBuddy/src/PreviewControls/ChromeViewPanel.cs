/*
 * Runs a tabbed browser panel with a bookmark side list. Each tab is a KTabPage that pairs a
 * KTabButton in buttonBar with a ChromePreview docked in container; ktabPages keeps the tabs in
 * button order, and SelectedTabIndex picks the shown one. Browser events find their tab through
 * the ChromePreview's Tag and update the button's text, icon and bookmark flag. Bookmarks live in
 * BookMarks, are read from and written to a CSV file, and appear as BookmarkItem controls in
 * bookMarkContainer, filtered by the search box. InitializeComponent must run before any of this,
 * because every method here touches the designer's panels.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CustomTools;
using SurferBuddy.PreviewControls;
using SurferBuddy.Controls;
using System.Threading.Tasks;

namespace SurferBuddy.PreviewControls
{
    public partial class ChromeViewPanel : UserControl
    {
        public ChromeViewPanel()
        {
            // Builds bookMarkContainer, buttonBar and container, which the bookmark and tab calls
            // below depend on.
            InitializeComponent();
            // Field initializers run before the constructor body, so this path replaces the one
            // the bookmarkcsvfile initializer sets and is the one in effect.
            bookmarkcsvfile = frmMain.main.appDataPath + "/bookmark.csv";
            LoadBookmarks();
            RefreshBookmarks();
            bookMarkContainer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // Starts with one tab so that ktabPages[SelectedTabIndex] and SelectedPage always have
            // something to index.
            AddTab("https://www.google.com");
            // The bookmark panel stays hidden until Chrome_OnClickOpenBookmark opens it.
            splitContainer.Panel2Collapsed = true;
        }

        private string bookmarkcsvfile = frmMain.main.appDataPath + "bookmark.csv";
        private Bitmap MemoryImage;
        private Image CloseImage;
        private Point _imageLocation = new Point(13, 5);
        private Point _imageHitArea = new Point(13, 2);
        private CustomTools.FileTool FileTool;

        /// <summary>
        /// Kept in the same order as bookMarkContainer.Controls, because AddBookmark appends to
        /// both and RefreshBookmarks builds them in list order; DeleteBookmark relies on this by
        /// removing the same index from both.
        /// </summary>
        public List<BookMark> BookMarks = new List<BookMark>();
        /// <summary>
        /// Index i is the i-th tab button from the left, and SelectedTabIndex is an index into this
        /// list.
        /// </summary>
        public List<KTabPage> ktabPages = new List<KTabPage>();

        //--------------------------------------------------------------------------------------------------------
        // Book Mark
        //--------------------------------------------------------------------------------------------------------
        public void LoadBookmarks()
        {
            // Clearing first means a reload on VisibleChanged replaces the entries instead of
            // adding duplicates; if the file is missing, the list stays empty.
            BookMarks.Clear();
            if (!File.Exists(bookmarkcsvfile))
                return;
            string[] lines = File.ReadAllLines(bookmarkcsvfile);
            int row = 0;
            foreach (string line in lines)
            {
                // Row 0 is the "Title,URL,ICON" header that SaveBookmarks writes, so it is
                // skipped.
                if (row > 0)
                {
                    // Fields are split on every comma with no quoting, which is why AddBookmark
                    // replaces commas in the title. A line "a,b,c,d" gives text a, url b and
                    // favicon c, and d is ignored; a line with fewer than three fields is skipped.
                    string[] values = line.Split(',');
                    if (values.Length < 3)
                        continue;

                    BookMark bookMark = new BookMark();
                    bookMark.text = values[0];
                    bookMark.url = values[1];
                    bookMark.favicon_url = values[2];

                    BookMarks.Add(bookMark);
                }
                row++;
            }
        }
        /// <summary>
        /// Does nothing if the URL is already bookmarked (exact match). Otherwise it adds the entry
        /// to the list and a matching item to the container, reapplies the search filter and
        /// rewrites the file.
        /// </summary>
        public void AddBookmark(ChromePreview chromePreview)
        {
            //  Check if it already is bookmarked
            int index = BookMarks.FindIndex(e => e.url == chromePreview.Url);
            if (index >= 0)
                return;

            string text = "";

            if(InputBox.ShowDialog ("Please input the ToolTip for this bookmark.", "ToolTip", InputBox.Icon.Information, InputBox.Buttons.OKCancel, InputBox.Type.TextBox, null) == DialogResult.OK)
            {
                text = InputBox.ResultValue;
            }
            // If the dialog is cancelled or left empty, the page title is used (none yet: the host).
            if (text.Length == 0)
                text = chromePreview.title ?? "";

            BookMark bookMark = new BookMark();
            bookMark.text = text.Replace(',', ' ');
            bookMark.url = chromePreview.Url;
            bookMark.favicon_url = chromePreview.favicon_url;
            BookMarks.Add(bookMark);

            BookmarkItem item = new BookmarkItem(bookMark);
            item.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            // Two pixels narrower than the container, which leaves room for the one-pixel left
            // offset used in RefreshBookmarks.
            item.Width = bookMarkContainer.Width - 2;
            item.onClickHandler += Bmi_onClickHandler;
            item.onDeleteHandler += Bmi_onDeleteHandler;
            bookMarkContainer.Controls.Add(item);

            RelocateBookMarkItems();
            SaveBookmarks();
        }
        private void RefreshBookmarks()
        {
            // Copies the controls to a list before disposing them, since Controls.Clear alone
            // would remove the items without disposing them.
            foreach (Control old in bookMarkContainer.Controls.Cast<Control>().ToList())
                old.Dispose();
            bookMarkContainer.Controls.Clear();
            int top = 0;
            foreach (BookMark b in BookMarks)
            {
                BookmarkItem item = new BookmarkItem(b);
                item.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                item.Width = bookMarkContainer.Width - 2;
                bookMarkContainer.Controls.Add(item);
                item.onClickHandler += Bmi_onClickHandler;
                item.onDeleteHandler += Bmi_onDeleteHandler;

                item.Location = new Point(1, top);
                top += (item.Height);
            }

            // Restacks the items in Controls order with no gap. RelocateBookMarkItems later leaves
            // a one-pixel gap between visible items.
            top = 0;
            foreach (BookmarkItem item in bookMarkContainer.Controls)
            {
                item.Top = top;
                top += item.Height;
            }

        }

        /// <summary>
        /// Shows an item when its URL or text contains the search text, ignoring case; empty search
        /// text matches every item, because IndexOf of "" returns 0. Visible items are stacked from
        /// the top with a one-pixel gap, so three items 30 px high land at 0, 31 and 62, and hidden
        /// items keep their old Top.
        /// </summary>
        private void RelocateBookMarkItems()
        {
            int top = 0;
            string keyword = textBoxBookmarkSearch.Text;
            foreach (BookmarkItem item in bookMarkContainer.Controls)
            {
                if (item.bookMark.url.IndexOf(keyword, StringComparison.OrdinalIgnoreCase) >= 0 || item.bookMark.text.IndexOf(keyword, StringComparison.OrdinalIgnoreCase) >= 0)
                    item.Visible = true;
                else
                    item.Visible = false;

                if (item.Visible == true)
                {
                    item.Top = top;
                    top += (item.Height + 1);
                }

            }
        }

        private void Bmi_onDeleteHandler(object sender)
        {
            // The sender is the BookmarkItem itself, so its URL identifies the entry to remove.
            var bmk = (BookmarkItem)sender;
            DeleteBookmark(bmk.bookMark.url);
        }

        private void Bmi_onClickHandler(object sender)
        {
            var bmk = (BookmarkItem)sender;
            // Opens the bookmark in the currently selected tab, not in a new one.
            SelectedPage.LoadUrl(bmk.bookMark.url);
        }

        /// <summary>
        /// Removes only the first entry whose URL matches. An unknown URL changes nothing, and with
        /// the default "" only an entry with an empty URL would match.
        /// </summary>
        public void DeleteBookmark(string url = "")
        {
            //  Find the bookmark to remove
            int index = BookMarks.FindIndex(e => e.url == url);
            if (index > -1)
            {
                BookMarks.RemoveAt(index);
                bookMarkContainer.Controls.RemoveAt(index);
                SaveBookmarks();
                RelocateBookMarkItems();
                // The shown page's Bookmarked flag is cleared only when it is the deleted URL and no
                // other entry has it.
                foreach (BookMark b in BookMarks)
                {
                    if (b.url == url)
                        return;
                }
                if (SelectedPage.Url == url)
                    SelectedPage.Bookmarked = false;
            }
        }
        public void SaveBookmarks()
        {
            // Creates the folder if needed, then overwrites the whole file with the header and one
            // line per bookmark. LoadBookmarks reads back the first three comma-separated fields
            // of each line.
            string dirname = Path.GetDirectoryName(bookmarkcsvfile);
            if(!Directory.Exists (dirname))
            {
                Directory.CreateDirectory(dirname);
            }
            StringBuilder output = new StringBuilder();
            output.AppendLine("Title,URL,ICON");
            foreach (BookMark g in BookMarks)
            {
                output.AppendLine(g.ToString());
            }
            File.WriteAllText(bookmarkcsvfile, output.ToString());
        }
        /// <summary>
        /// Toggles the bookmark for the selected tab's URL: adds it if absent (AddBookmark may
        /// prompt for a title), removes it otherwise, and then sets the page's flag to match.
        /// </summary>
        private void Chrome_OnClickBookmark(ChromePreview sender)
        {
            KTabPage ktabPage = ktabPages[SelectedTabIndex];
            string url = ktabPage.chrome.Url;
            int index = BookMarks.FindIndex(site => site.url == url);
            if (index < 0)
            {
                AddBookmark(ktabPage.chrome);
                sender.Bookmarked = true;
                
            }
            else
            {
                DeleteBookmark(url);
                sender.Bookmarked = false;
            }

        }
        private void Chrome_OnClickOpenBookmark(ChromePreview sender)
        {
            splitContainer.Panel2Collapsed = false;
            // Gives the bookmark panel about 300 px on the right; with a width of 1184 the
            // splitter sits at 884.
            splitContainer.SplitterDistance = this.Width - 300;
            RelocateBookMarkItems();
        }
        private void Chrome_OnFaviconChanged(ChromePreview sender)
        {
            // Tag holds the KTabPage set in AddTab, so the event reaches its own tab button
            // without a search.
            KTabPage tabPage = (KTabPage)sender.Tag;
            tabPage.btn.Icon = sender.favicon;
        }
        private void Chrome_OnTitleChanged(ChromePreview sender)
        {
            KTabPage tabPage = (KTabPage)sender.Tag;
            tabPage.btn.Text = sender.title;
        }
        private void Chrome_OnUrlChanged(ChromePreview sender)
        {
            KTabPage tabPage = (KTabPage)sender.Tag;
            tabPage.btn.Icon = sender.favicon;

            tabPage.btn.Url = sender.Url;
            // After each navigation, the bookmark flag is worked out again from the new URL.
            tabPage.chrome.Bookmarked = BookMarks.FindIndex(e => e.url == sender.Url) > -1;
        }
        public void RunScript(string script)
        {
            KTabPage ktabPage = ktabPages.ElementAt(SelectedTabIndex);
            ChromePreview chrome = ktabPage.chrome;
        }
        public string getSelectedText()
        {
            KTabPage ktabPage = ktabPages.ElementAt(SelectedTabIndex);
            return ktabPage.chrome.SelectedText;
        }
        public Bitmap SnapShot
        {
            get
            {
                // With the null-conditional, a tab without a browser yields null instead of
                // throwing.
                KTabPage ktabPage = ktabPages.ElementAt(SelectedTabIndex);
                return ktabPage.chrome?.SnapShot;
            }
        }
        public async Task<Bitmap> GetSnapShotAsync()
        {
            KTabPage ktabPage = ktabPages.ElementAt(SelectedTabIndex);
            return await ktabPage.chrome.GetSnapshotAsync();
        }
        /// <summary>
        /// Reads and navigates the selected tab's browser; setting it loads the given URL.
        /// </summary>
        public string Url
        {
            get { return ktabPages[SelectedTabIndex]?.chrome.Url; }
            set { ktabPages[SelectedTabIndex]?.chrome.LoadUrl(value); }
        }
        public ChromePreview SelectedPage { get { return ktabPages[SelectedTabIndex].chrome; } }
        public string HTML { get { return ktabPages[SelectedTabIndex]?.chrome.HTML; } }
        /// <summary>
        /// Public index into ktabPages. RemoveTab may briefly set it to Count so that SelectTab
        /// skips both its early return and the hiding of the old tab.
        /// </summary>
        public int SelectedTabIndex;
        /// <summary>
        /// Returns at once if the index is already selected. It hides the old tab only while its
        /// index is still in range, because after a removal the old index can lie past the end.
        /// Then it shows the new tab, stores the index and refreshes the bookmark flag.
        /// </summary>
        public void SelectTab(int index)
        {
            if (SelectedTabIndex == index)
                return;
            if (SelectedTabIndex < ktabPages.Count)
            {
                KTabPage ktabPageOld = ktabPages[SelectedTabIndex];
                ktabPageOld.btn.Selected = false;
                ktabPageOld.chrome.Visible = false;
            }
            KTabPage ktabPage = ktabPages[index];
            ktabPage.chrome.Visible = true;
            ktabPage.btn.Selected = true;
            SelectedTabIndex = index;
            string url = ktabPage.chrome.Url;

            ktabPage.chrome.Bookmarked = BookMarks.FindIndex(site => site.url == url) > -1;
        }
        /// <summary>
        /// If the removed tab was at or before the selection, next is the tab just before the
        /// selection (or 0). With 4 tabs, selection 2 and tab 1 removed, the selected page moves to
        /// index 1 and stays shown. With selection 2 and tab 2 removed, tab 1 is shown. With
        /// selection 0 and tab 0 removed, the index is set to Count so the new tab 0 gets selected.
        /// </summary>
        public void RemoveTab(int index)
        {
            KTabPage tabPage = ktabPages[index];
            buttonBar.Controls.Remove(tabPage.btn);
            container.Controls.Remove(tabPage.chrome);
            ktabPages.RemoveAt(index);
            tabPage.chrome.Dispose();
            RelocateTabButton();
            if (SelectedTabIndex >= index)
            {
                int next = SelectedTabIndex > 0 ? SelectedTabIndex - 1 : 0;
                if (SelectedTabIndex == next)
                    SelectedTabIndex = ktabPages.Count;
                SelectTab(next);
            }
        }

        /// <summary>
        /// Creates the button and browser pair, wires the browser events, appends the tab, lays out
        /// the buttons again and selects the new tab. For the very first tab, SelectTab(0) returns
        /// early, and the button is already marked as selected here.
        /// </summary>
        public void AddTab(string url = "https://www.google.com")
        {
            KTabButton btn = new KTabButton();
            btn.Text = "New Tab";
            btn.Selected = true;
            btn.Url = url;
            btn.Icon = Properties.Resources.web;
            buttonBar.Controls.Add(btn);
            btn.OnClose += Tab_OnClose;
            btn.OnSelected += Tab_OnSelected;

            KTabPage ktabPage = new KTabPage();
            ktabPage.btn = btn;

            ChromePreview chrome = new ChromePreview(url);
            chrome.Parent = container;
            chrome.Tag = ktabPage;
            // Gives the browser this method to call, so that it can open further tabs in this
            // panel.
            chrome.AddNewTab = AddTab;
            chrome.onUrlChanged += Chrome_OnUrlChanged;
            chrome.onTitleChanged += Chrome_OnTitleChanged;
            chrome.onFaviconChanged += Chrome_OnFaviconChanged;
            chrome.onClickBookMark += Chrome_OnClickBookmark;
            chrome.onClickOpenBookMark += Chrome_OnClickOpenBookmark;
            chrome.onPageLoaded += Chrome_OnPageLoaded;

            chrome.Dock = DockStyle.Fill;
            container.Controls.Add(chrome);
            ktabPage.chrome = chrome;
            ktabPages.Add(ktabPage);
            RelocateTabButton();
            SelectTab(ktabPages.Count - 1);
        }

        private void Chrome_OnPageLoaded(ChromePreview sender)
        {
            KTabPage ktabPage = (KTabPage)sender.Tag;
            // update the tab button title
            ktabPage.btn.Text = sender.title;
            ktabPage.btn.Icon = sender.favicon;
        }

        public void RelocateTabButton()
        {
            int tabCount = ktabPages.Count;

            // Shares the space left after both buttons and 2 px among the tabs, clamped to 40–150
            // px. With a container width of 650, 28 px buttons and 3 tabs, 592/3 = 197 becomes
            // 150; with 20 tabs, 29 becomes 40.
            int tabWidth = ((container.Width - btnAdd.Width - btnOpenTab.Width) - 2) / tabCount;
            if (tabWidth < 40)
                tabWidth = 40;
            if (tabWidth > 150)
                tabWidth = 150;

            // Tabs start one pixel right of btnOpenTab and step by their width plus 1: at 150 px
            // wide and with btnOpenTab 28 px wide, the lefts are 29, 180 and 331, and btnAdd goes
            // to 483.
            int left = btnOpenTab.Width + 1;
            foreach (KTabPage page in ktabPages)
            {
                page.btn.Width = tabWidth;
                page.btn.Left = left;
                left += page.btn.Width + 1;
            }
            btnAdd.Left = left + 1;
            // With only one tab its close button is hidden, so the last tab cannot be closed from
            // its button.
            ktabPages[0].btn.VisibleCloseButton = tabCount > 1;
        }

        private void Tab_OnClose(object sender, EventArgs e)
        {
            KTabButton btn = (KTabButton)sender;
            // Finds the tab by reference to the button that raised the event.
            int index = ktabPages.FindIndex(page => page.btn == btn);
            RemoveTab(index);

        }

        /// <summary>
        /// click event for when a tab button is selected
        /// </summary>
        /// <param name="sender">the tab button itself</param>
        /// <param name="e">unused</param>
        private void Tab_OnSelected(object sender, EventArgs e)
        {
            KTabButton btn = (KTabButton)sender;
            int index = ktabPages.FindIndex(page => page.btn == btn);
            SelectTab(index);
        }
        

        /// <summary>
        /// Click event for the add new tab button
        /// </summary>
        /// <param name="sender">button that was clicked</param>
        /// <param name="e">unused</param>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            AddTab("https://www.google.com");
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Only collapses the bookmark panel; the bookmarks and their items stay in place.
            this.splitContainer.Panel2Collapsed = true;
        }

        public void ZoomOut()
        {
            // Zooms only the selected tab's browser.
            this.ktabPages[this.SelectedTabIndex].chrome.ZoomOut();
        }

        public void ZoomIn()
        {
            this.ktabPages[this.SelectedTabIndex].chrome.ZoomIn();
        }

        private void ChromeViewPanel_VisibleChanged(object sender, EventArgs e)
        {
            // Reloads from disk and rebuilds the items each time the panel becomes visible, so
            // changes written by other instances show up; hiding the panel does nothing.
            if (this.Visible == true)
            {
                LoadBookmarks();
                RefreshBookmarks();
            }
        }

        private void textBoxBookMarkSearch_TextChanged(object sender, EventArgs e)
        {
            // The filter is applied again on every change to the search text.
            RelocateBookMarkItems();
        }

        private void btnOpenTab_Click(object sender, EventArgs e)
        {
            // Rebuilds the menu on every click, one item per tab with its title and favicon, and
            // stores each tab's index in the item's Tag.
            int i = 0;
            contextMenuStripOpenTabs.Items.Clear();
            foreach (KTabPage temppage in ktabPages)
            {
                ToolStripItem item = contextMenuStripOpenTabs.Items.Add(temppage.chrome.title, temppage.chrome.favicon);
                item.Tag = i;
                item.Click += SubMenu_Click;
                i++;
            }
            contextMenuStripOpenTabs.Show(this, btnOpenTab.Left, btnOpenTab.Bottom);
        }
        private void SubMenu_Click(object sender , EventArgs e)
        {
            var menu = (ToolStripItem)sender;
            // Tag holds the index the tab had when the menu was built.
            SelectTab((int)menu.Tag);
        }
        public delegate void stringDelegate(string path);
        public delegate void galleryDelegate(GalleryImage image);
        public stringDelegate SendFileToUsb;
        public galleryDelegate SendToGallery;
    }

    /// <summary>
    /// Ties one tab button to its browser; the browser's Tag points back to this object.
    /// </summary>
    public class KTabPage
    {
        public KTabButton btn;
        public ChromePreview chrome;
    }
}
