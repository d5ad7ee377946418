/*
 * Hosts a WebView2 browser inside a user control, with a toolbar of fixed shortcut sites, an
 * address box, bookmark buttons and a button that harvests a part from the current page.
 * Initialization runs asynchronously from the constructor; only after it finishes are the browser
 * events wired, and they keep the URL, title, favicon and page HTML current. Each change is
 * reported to the host through the ChromePreview events, and the host supplies AddNewTab so
 * Ctrl-clicks can open a tab. The harvest step reads the cached HTML, downloads its images with an
 * external curl process and then opens a part-creation dialog.
 */
using HtmlAgilityPack;
using Microsoft.Web.WebView2.Core;
using SurferBuddy.Controls;
using SurferBuddy.Dialogs;
using SurferBuddy.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SurferBuddy.PreviewControls
{
    public partial class ChromePreview : UserControl
    {
        /// <summary>
        /// Handlers get the control itself, so a host with several previews can tell which one
        /// raised the event and read its Url, title or favicon.
        /// </summary>
        public delegate void EventHandler(ChromePreview sender);
        public event EventHandler onUrlChanged;
        public event EventHandler onFaviconChanged;
        public event EventHandler onTitleChanged;
        public event EventHandler onPageLoaded;
        public event EventHandler onClickBookMark;
        public event EventHandler onClickOpenBookMark;
        public delegate void StringDelegate(string url);
        /// <summary>
        /// Set by the host; GoToURL calls it for Ctrl-clicks. When it is unset, a Ctrl-click opens
        /// nothing.
        /// </summary>
        public StringDelegate AddNewTab;
        /// <summary>
        /// Changing the flag also swaps the bookmark button image, so the host sets this after
        /// deciding whether the current page is bookmarked.
        /// </summary>
        public bool Bookmarked
        {
            get => _bookmarked;
            set
            {
                _bookmarked = value;
                btnBookMark.Image = value ? Resources.follow : Resources.unfollow;
            }
        }

        bool _bookmarked;

        /// <summary>
        /// Assigning this navigates at once through LoadUrl. The browser's own navigations write
        /// the backing field directly, so they never trigger a second navigation.
        /// </summary>
        public string Url
        {
            get => _url;
            set
            {
                _url = value;
                LoadUrl(_url);
            }
        }


        public string title { get; set; }
        bool isActivated = false;
        int id;

        /// <summary>
        /// Outer HTML of the last successfully loaded page, or an empty string after a failed
        /// navigation; filled in by CoreWebView2_NavigationCompletedAsync.
        /// </summary>
        string html;
        public string favicon_url;
        public Image favicon;
        public string HTML => html;

        public delegate void IntDelegate(int id);
        public IntDelegate GetFocused;

        List<ToolStripItem> OriginalBookMarks;


        public Bitmap snapshot;
        private string selectedBookmark;

        public Bitmap SnapShot
        {
            get
            {
                return snapshot;
            }
        }
        /// <summary>
        /// Captures the visible page as a PNG into memory, rewinds the stream so Bitmap reads from
        /// the start, and caches the image in snapshot so SnapShot returns the latest capture.
        /// </summary>
        public async Task<Bitmap> GetSnapshotAsync()
        {
            MemoryStream stream = new MemoryStream();
            await webView2.CoreWebView2.CapturePreviewAsync(CoreWebView2CapturePreviewImageFormat.Png, stream);
            stream.Seek(0, SeekOrigin.Begin);

            snapshot = new Bitmap(stream);

            return snapshot;

        }


        /// <summary>
        /// The URL is only loaded after WebView2 initialization completes, because the browser core
        /// does not exist yet while the constructor runs.
        /// </summary>
        public ChromePreview(string _url = "")
        {
            InitializeComponent();

            InitializeWebView2(_url);

            this.MouseWheel += Chrome_MouseWheel;
        }


        /// <summary>
        /// Runs as async void from the constructor, so it finishes later. Handlers are attached
        /// only after EnsureCoreWebView2Async, since CoreWebView2 is null until then.
        /// </summary>
        private async void InitializeWebView2(string _url = "")
        {
            await webView2.EnsureCoreWebView2Async();

            webView2.CoreWebView2.NavigationCompleted += CoreWebView2_NavigationCompletedAsync;

            webView2.CoreWebView2.DocumentTitleChanged += CoreWebView2_DocumentTitleChanged;

            webView2.CoreWebView2.FaviconChanged += CoreWebView2_FaviconChanged;

            webView2.CoreWebView2.SourceChanged += CoreWebView2_SourceChanged;

            // The empty default does not start with "http", so a control built without a URL stays
            // blank until LoadUrl or Url is used.
            if (_url.StartsWith("http"))
            {   // load webbrowser with address one time here
                LoadUrl(_url);
            }
        }

        /// <summary>
        /// Writes _url rather than Url: going through the setter would call LoadUrl and navigate to
        /// the same address again. This runs for every navigation, including back, forward and link
        /// clicks, so the address box always follows the browser.
        /// </summary>
        private void CoreWebView2_SourceChanged(object sender, CoreWebView2SourceChangedEventArgs e)
        {
            _url = webView2.CoreWebView2.Source;
            textUrl.Text = _url;
            onUrlChanged?.Invoke(this);
        }

        /// <summary>
        /// Downloads the favicon synchronously on the event thread and raises onFaviconChanged only
        /// after the image decodes; if the download or decode fails, favicon keeps its previous
        /// image and no event is raised.
        /// </summary>
        private void CoreWebView2_FaviconChanged(object sender, object e)
        {
            favicon_url = webView2.CoreWebView2.FaviconUri;

            if (!favicon_url.StartsWith("http"))
            {
                var uri = new Uri(webView2.CoreWebView2.Source);
                var url = uri.Host;
                favicon_url = "http://www.google.com/s2/favicons?domain=" + url;
            }
            try
            {
                Stream stream = new MemoryStream(new WebClient().DownloadData(favicon_url));

                favicon = Image.FromStream(stream);

                onFaviconChanged?.Invoke(this);
            }
            catch (Exception ex)
            {
            }

        }

        private void CoreWebView2_DocumentTitleChanged(object sender, object e)
        {
            title = webView2.CoreWebView2.DocumentTitle;
            onTitleChanged?.Invoke(this);
        }

        /// <summary>
        /// Caches the page HTML so btnAddPart_Click can read it without querying the browser again;
        /// a failed navigation clears it to an empty string.
        /// </summary>
        private async void CoreWebView2_NavigationCompletedAsync(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            if (e.IsSuccess)
            {
                html = await GetPageHtmlAsync();
            }
            else html = "";
        }

        /// <summary>
        /// ExecuteScriptAsync returns the script result as JSON, so the string arrives quoted and
        /// escaped; deserializing it gives back the raw HTML text.
        /// </summary>
        async Task<string> GetPageHtmlAsync()
        {
            string script = "document.documentElement.outerHTML";
            string result = await webView2.CoreWebView2.ExecuteScriptAsync(script);
            string decodedResult = System.Text.Json.JsonSerializer.Deserialize<string>(result);
            return decodedResult;
        }


        /// <summary>
        /// Returns the trimmed text of the first h1, falling back to the first h2 and then the
        /// first h3, or null when the page has none of these. The result becomes the part name
        /// passed to CreateWebPartForm.
        /// </summary>
        private static string GetH1TagContent(string html)
        {
            HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(html);

            var h1Node = doc.DocumentNode.SelectSingleNode("//h1");
            if (h1Node == null) h1Node = doc.DocumentNode.SelectSingleNode("//h2");
            if (h1Node == null) h1Node = doc.DocumentNode.SelectSingleNode("//h3");
            if (h1Node == null) return null;

            return h1Node.InnerText.Trim();
        }

        private static List<string> GetImageLinksFromHtml(string pageUrl, string html)
        {
            Uri page = new Uri(pageUrl);
            var result = new List<string>();
            var doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(html);

            // Find all image nodes
            var imageNodes = doc.DocumentNode.SelectNodes("//img");
            if (imageNodes != null)
            {
                foreach (var imageNode in imageNodes)
                {
                    string src = imageNode.GetAttributeValue("src", string.Empty);
                    if (!string.IsNullOrEmpty(src))
                    {
                        // The query string is cut first so that Path.GetExtension sees the real
                        // file extension instead of the text after the '?'.
                        int qIndex = src.IndexOf('?');
                        string imageUrl = qIndex >= 0 ? src.Substring(0, qIndex) : src;

                        // A relative source (to the page, its host or its protocol) is resolved against the page.
                        if (!src.StartsWith("http") && Uri.TryCreate(page, imageUrl, out Uri absolute)) imageUrl = absolute.OriginalString;

                        string extension = Path.GetExtension(imageUrl).ToLower();

                        // Collapses a triple slash into a double one after resolution, so that two
                        // spellings of the same address do not both end up in the list.
                        imageUrl = imageUrl.Replace("///", "//");


                        if (extension == ".png" || extension == ".jpg" || extension == ".bmp" || extension == ".gif")
                        {
                            // A linear search keeps the list free of duplicates; it is run on the
                            // final normalised URL, so two raw links that resolve the same way
                            // count once.
                            if (result.IndexOf(imageUrl) < 0)
                                result.Add(imageUrl);
                        }
                    }
                }
            }

            // Find all link nodes with image file extensions
            var linkNodes = doc.DocumentNode.SelectNodes("//a");
            if (linkNodes != null)
            {

                foreach (var linkNode in linkNodes)
                {
                    string href = linkNode.GetAttributeValue("href", string.Empty);
                    if (!string.IsNullOrEmpty(href))
                    {
                        int qIndex = href.IndexOf('?');
                        string imageUrl = qIndex >= 0 ? href.Substring(0, qIndex) : href;

                        // Same resolution as for img sources: relative href values are made
                        // absolute against the page before the extension is checked.
                        if (!href.StartsWith("http") && Uri.TryCreate(page, imageUrl, out Uri absolute)) imageUrl = absolute.OriginalString;

                        string extension = Path.GetExtension(imageUrl).ToLower();

                        imageUrl = imageUrl.Replace("///", "//");

                        if (extension == ".png" || extension == ".jpg" || extension == ".bmp" || extension == ".gif")
                        {
                            if (result.IndexOf(imageUrl) < 0)
                                result.Add(imageUrl);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Downloads every image found on the current page into a temporary folder, then opens the
        /// part-creation dialog with the page heading and URL. ShowDialog blocks until the
        /// background task closes the progress form, so the part dialog only opens after all
        /// downloads have finished.
        /// </summary>
        private void btnAddPart_Click(object sender, EventArgs e)
        {
            // Works from the cached HTML, so it reflects the last completed navigation; an empty
            // HTML yields no images and a null heading.
            List<string> imageUrls = GetImageLinksFromHtml(Url, HTML);

            var curlPath = Application.StartupPath + "\\curl.exe";

            var data = GetH1TagContent(HTML);

            var frmProgressor = new Progressor();



            Task.Run(async () =>
            {
                int n = 0;
                int total = imageUrls.Count;

                // The folder is deleted and recreated on every click, so images from an earlier
                // page never mix with the current one.
                var dir = frmMain.main.appDataPath + "\\TempDownloads";
                
                // delete tmp folder, recreate empty folder
                if (System.IO.Directory.Exists(dir)) System.IO.Directory.Delete(dir, true);
                System.IO.Directory.CreateDirectory(dir);

                foreach (string imageUrl in imageUrls)
                {
                    try
                    {
                        // Only the file name is kept, so two URLs ending in the same name write to
                        // the same file and the later download replaces the earlier one.
                        var savePath = dir + "\\" + Path.GetFileName(imageUrl);
                        // Quoted by Windows' rules: a quote in the name is escaped and the backslashes
                        // before it doubled (the name ends in its extension, never in a backslash).
                        var quotedSavePath = Regex.Replace(savePath, @"(\\*)""", @"$1$1\""");

                        Process process = new Process();
                        // The URL has its quotes percent-encoded so it stays inside its own quoted
                        // argument. WaitForExit makes the downloads run one at a time in list
                        // order.
                        process.StartInfo = new ProcessStartInfo()
                        {
                            FileName = curlPath,
                            Arguments = $"\"{imageUrl.Replace("\"", "%22")}\" -o \"{quotedSavePath}\"",
                            UseShellExecute = false,
                            WindowStyle = ProcessWindowStyle.Hidden,
                            CreateNoWindow = true,
                        };

                        process.Start();
                        process.WaitForExit();
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }

                    // The counter is shown before it is incremented, so with 3 images the form
                    // reads 0/3, 1/3 and 2/3.
                    frmProgressor.Description = $"Downloading [{n}/{total}]: {imageUrl} ";
                    frmProgressor.Value = n;

                    n++;
                }

                // The progress form belongs to the UI thread, so closing it is marshalled back
                // with Invoke; that close ends the ShowDialog call below.
                Invoke((MethodInvoker)(()=>
                {
                    frmProgressor.Close();
                }));
            });

            // Runs after Task.Run has started, while the downloads are already under way; the
            // maximum is the image count found earlier.
            frmProgressor.Initialize("Downloading images from site", imageUrls.Count);
            frmProgressor.Value = 0;
            frmProgressor.ShowDialog();


            CreateWebPartForm form = new CreateWebPartForm(data, this.Url);

            form.ShowDialog();
        }

        /// <summary>
        /// Downloads the favicon on a separate thread and stores it in favicon without raising
        /// onFaviconChanged; any failure leaves the previous image in place.
        /// </summary>
        public void LoadFavicon(string url)
        {
            Thread load = new Thread(() =>
            {
                try
                {
                    Stream stream = WebRequest.Create(url).GetResponse().GetResponseStream();
                    favicon = Image.FromStream(stream);
                }
                catch (Exception ex)
                {
                }
            });
            load.Start();
        }
        string _url;

        /// <summary>
        /// Records the address before navigating, so Url reports the request even if navigation
        /// never starts. Before initialization completes, CoreWebView2 is null, the call throws
        /// inside the try and nothing loads.
        /// </summary>
        public void LoadUrl(string url)
        {
            this._url = url;
            try
            {
                webView2.CoreWebView2.Navigate(_url);
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Ctrl plus wheel zooms one step per event whatever the notch size; a zero delta changes
        /// nothing.
        /// </summary>
        void Chrome_MouseWheel(object sender, MouseEventArgs e)
        {
            if (ModifierKeys.HasFlag(Keys.Control))
            {
                if (e.Delta > 0)
                {
                    ZoomIn();
                }
                else if (e.Delta < 0)
                {
                    ZoomOut();
                }
            }
        }
        /// <summary>
        /// Each step changes the zoom by 0.5, so from the default 1.0 one ZoomIn gives 1.5 and one
        /// ZoomOut gives 0.5.
        /// </summary>
        public void ZoomIn()
        {
            this.webView2.ZoomFactor += 0.5;
        }
        public void ZoomOut()
        {
            this.webView2.ZoomFactor -= 0.5;
        }
        #region Copy Paste
        /// <summary>
        /// Returns whatever text is on the clipboard at the moment, not the current selection in
        /// the page.
        /// </summary>
        public string SelectedText
        {
            get
            {
                return Clipboard.GetText();
            }
        }
        #endregion
        #region ToolStrip
        /// <summary>
        /// Forward and back use the browser's own history; if there is no entry in that direction,
        /// nothing changes.
        /// </summary>
        private void toolStripButtonNext_Click(object sender, EventArgs e)
        {
            webView2.GoForward();
        }

        private void toolStripButtonPrev_Click(object sender, EventArgs e)
        {
            webView2.GoBack();
        }

        /// <summary>
        /// isNew hands the address to the host's AddNewTab; otherwise this control navigates
        /// itself. Every shortcut button passes whether Ctrl is held, so Ctrl-click opens the site
        /// in a new tab.
        /// </summary>
        public void GoToURL(string url, bool isNew = false)
        {
            if (isNew)
            {
                AddNewTab?.Invoke(url);
            }
            else
            {
                LoadUrl(url);
            }
        }
        private void toolStripButtonGoogle_Click(object sender, EventArgs e)
        {
            GoToURL("https://www.google.com/", ModifierKeys.HasFlag(Keys.Control));
        }

        private void toolStripButtonDigitKey_Click(object sender, EventArgs e)
        {
            GoToURL("https://www.digikey.com/", ModifierKeys.HasFlag(Keys.Control));
        }

        private void toolStripButtonMcmaster_Click(object sender, EventArgs e)
        {
            GoToURL("https://www.mcmaster.com/#", ModifierKeys.HasFlag(Keys.Control));
        }

        private void toolStripButtonMouser_Click(object sender, EventArgs e)
        {
            GoToURL("https://www.Mouser.com/", ModifierKeys.HasFlag(Keys.Control));
        }

        private void toolStripMenuItemTraceParts01_Click(object sender, EventArgs e)
        {
            GoToURL("https://www.tracepartsonline.net/%28S%28warekdvz1z5yue45ghelpdn5%29%29/content.aspx?", ModifierKeys.HasFlag(Keys.Control));
        }

        private void toolStripMenuItemTraceParts02_Click(object sender, EventArgs e)
        {
            GoToURL("https://www.tracepartsonline.net/%28S%28warekdvz1z5yue45ghelpdn5%29%29/content.aspx?class=ASSMANN", ModifierKeys.HasFlag(Keys.Control));
        }

        private void toolStripMenuItemTraceParts03_Click(object sender, EventArgs e)
        {
            GoToURL("https://www.tracepartsonline.net/%28S%28warekdvz1z5yue45ghelpdn5%29%29/content.aspx?SKeywords=header&Smode=0&st=1&sa=0&Class=ASSMANN&clsid=&ttl=", ModifierKeys.HasFlag(Keys.Control));
        }

        private void toolStripMenuItemTraceParts04_Click(object sender, EventArgs e)
        {
            GoToURL("https://www.tracepartsonline.net/%28S%28warekdvz1z5yue45ghelpdn5%29%29/content.aspx?SKeywords=header&Smode=0&st=1&sa=0&Class=ASSMANN&clsid=&ttl=", ModifierKeys.HasFlag(Keys.Control));
        }


        private void toolStripMenuItemSolidWorks01_Click(object sender, EventArgs e)
        {
            GoToURL("https://www.3dcontentcentral.com/Search.aspx?arg=Capacitor", ModifierKeys.HasFlag(Keys.Control));
        }

        private void toolStripMenuItemSolidWorks02_Click(object sender, EventArgs e)
        {
            GoToURL("https://www.3dcontentcentral.com/Search.aspx?arg=soic", ModifierKeys.HasFlag(Keys.Control));
        }

        private void toolStripMenuItemSolidWorks03_Click(object sender, EventArgs e)
        {
            GoToURL("https://www.3dcontentcentral.com/Default.aspx", ModifierKeys.HasFlag(Keys.Control));
        }

        private void toolStripMenuItemSolidWorks04_Click(object sender, EventArgs e)
        {
            GoToURL("https://www.3dcontentcentral.com/Search.aspx?arg=led", ModifierKeys.HasFlag(Keys.Control));
        }

        private void toolStripMenuItemSolidWorks05_Click(object sender, EventArgs e)
        {
            GoToURL("https://www.3dcontentcentral.com/Search.aspx?arg=QFP", ModifierKeys.HasFlag(Keys.Control));
        }

        private void toolStripMenuItemSolidWorks06_Click(object sender, EventArgs e)
        {
            GoToURL("https://www.3dcontentcentral.com/Search.aspx?arg=resistor", ModifierKeys.HasFlag(Keys.Control));

        }

        private void toolStripMenuItemSolidWorks07_Click(object sender, EventArgs e)
        {
            GoToURL("https://www.3dcontentcentral.com/Search.aspx?arg=DSUB", ModifierKeys.HasFlag(Keys.Control));

        }

        private void toolStripMenuItemSolidWorks08_Click(object sender, EventArgs e)
        {
            GoToURL("https://www.3dcontentcentral.com/Search.aspx?arg=usb&contentsourcefilter=Supplier|UserSupplied%20%28SupplierAgent%29|User&keywordsnavigator=Electronic%20connectors", ModifierKeys.HasFlag(Keys.Control));
        }

        private void toolStripMenuItemSolidWorks09_Click(object sender, EventArgs e)
        {
            GoToURL("https://www.3dcontentcentral.com/Search.aspx?arg=DPak", ModifierKeys.HasFlag(Keys.Control));
        }

        private void toolStripMenuItemSolidWorks10_Click(object sender, EventArgs e)
        {
            GoToURL("https://www.3dcontentcentral.com/Search.aspx?arg=SOT", ModifierKeys.HasFlag(Keys.Control));
        }

        private void toolStripMenuItemSolidWorks11_Click(object sender, EventArgs e)
        {
            GoToURL("https://www.3dcontentcentral.com/Search.aspx?arg=header", ModifierKeys.HasFlag(Keys.Control));
        }

        private void toolStripDropDownButtonEbay_Click(object sender, EventArgs e)
        {
            GoToURL("https://www.ebay.com/", ModifierKeys.HasFlag(Keys.Control));
        }


        #endregion

        private void textUrl_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (!textUrl.Text.StartsWith("http"))
                {
                    textUrl.Text = "https://www.google.com/search?q=" + textUrl.Text;
                }
                GoToURL(textUrl.Text, ModifierKeys.HasFlag(Keys.Control));
            }
        }

        /// <summary>
        /// The control does not store bookmarks itself; the host handles the click and is expected
        /// to update Bookmarked.
        /// </summary>
        private void btnBookMark_Click(object sender, EventArgs e)
        {
            onClickBookMark?.Invoke(this);
        }

        private void btnOpenBookMark_Click(object sender, EventArgs e)
        {
            onClickOpenBookMark?.Invoke(this);
        }

        /// <summary>
        /// Selects the whole address on click so that a new address or query replaces the old one
        /// when typed.
        /// </summary>
        private void textUrl_MouseDown(object sender, MouseEventArgs e)
        {

            this.textUrl.SelectAll();
        }

        private void toolStripButtonCars_Click(object sender, EventArgs e)
        {
            GoToURL("https://atlanta.craigslist.org/search/atl/cta?purveyor=owner#search=1~gallery~0~0", ModifierKeys.HasFlag(Keys.Control));
        }
    }
}
