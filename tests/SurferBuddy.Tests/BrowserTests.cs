/*
 * Checks SurferBuddy's browser panel end to end: bookmarks, the image links found in a page,
 * adding a web part with its images, and tabs with their history. Each UI test shows a real
 * frmMain, points it at pages served from memory by TestSite on the loopback address, and waits
 * with WaitFor for the state it expects. Clicks that open modal dialogs go through AnswerDialogs,
 * whose timer answers each dialog while the click is still blocked in it. State outside the test
 * (the bookmark file, the ComponentFolder setting and curl.exe beside the test host) is saved
 * first and put back in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SurferBuddy.Controls;
using SurferBuddy.Dialogs;
using SurferBuddy.PreviewControls;
using Xunit;
using static SurferBuddy.Tests.ControlEvents;

namespace SurferBuddy.Tests
{
    /// <summary>
    /// xUnit runs tests of one collection one after another, so these tests never share the forms,
    /// the bookmark file or the settings with another test of the "UI" collection at the same time.
    /// </summary>
    [Collection("UI")]
    public class BrowserTests
    {
        /// <summary>
        /// A bookmark kept with no icon (as a page without one is saved) shows its label too; the new
        /// bookmark's icon is drawn once it comes, which the cross-thread check (on, as under a
        /// debugger) allows only from the UI thread.
        /// </summary>
        [Fact]
        public void BookmarkIsKeptAndReloaded()
        {
            string csv = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SurferBuddy", "bookmark.csv");
            // The user's own bookmark file is kept here so that the finally block can write it
            // back. Null means there was none, and then the test's file is only deleted.
            string saved = File.Exists(csv) ? File.ReadAllText(csv) : null;
            bool checkThreads = Control.CheckForIllegalCrossThreadCalls;
            try
            {
                using (TestSite site = new TestSite(new Dictionary<string, byte[]> { ["/a.html"] = Page("<title>Page A</title>"), ["/favicon.ico"] = Png() }))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(csv));
                    // The seeded bookmark has an empty ICON column, and notes.html is not among
                    // the site's files, so any request for it gets a 404.
                    File.WriteAllText(csv, "Title,URL,ICON\r\nNotes," + site.Root + "/notes.html,\r\n");
                    // With this on, WinForms throws InvalidOperationException when a control is
                    // touched from a thread other than its own. The old value is restored in
                    // finally.
                    Control.CheckForIllegalCrossThreadCalls = true;
                    using (frmMain form = new frmMain())
                    {
                        ChromePreview page = Open(form, site.Root + "/a.html");
                        Click(page, "btnOpenBookMark");
                        // The icon comes after the bookmark's button is on screen, as from a remote site.
                        site.Delay = 500;
                        AnswerDialogs(() => Click(page, "btnBookMark"), dialog =>
                        {
                            // The label is entered with a comma and expected back as "Tip  A": the
                            // comma becomes a space and the space after it stays, giving two
                            // spaces.
                            dialog.Controls.Find("textBox", true)[0].Text = "Tip, A";
                            ((Button)dialog.AcceptButton).PerformClick();
                        });
                        Assert.True(page.Bookmarked);
                        List<BookmarkItem> items = form.ChromeBrowser.Controls.Find("bookMarkContainer", true)[0].Controls.Cast<BookmarkItem>().ToList();
                        Assert.Equal(new[] { "  Notes", "  Tip  A" }, items.Select(i => i.btnText.Text));
                        bool iconShown = false;
                        // The flag turns true on the first repaint after the button has an image,
                        // and |= keeps it true on later repaints.
                        items[1].btnText.Invalidated += (s, e) => iconShown |= items[1].btnText.Image != null;
                        WaitFor(() => iconShown);
                        // A new tab bookmarked before its page (and title) has come is kept under the host.
                        form.ChromeBrowser.AddTab(site.Root + "/b.html");
                        // The dialog is accepted with whatever text it offers. Because of the 500
                        // ms delay, no title has come yet, so the expected label is the host,
                        // 127.0.0.1.
                        AnswerDialogs(() => Click(form.ChromeBrowser.SelectedPage, "btnBookMark"), dialog => ((Button)dialog.AcceptButton).PerformClick());
                        using (frmMain again = new frmMain())
                        {
                            // A second form must list all three bookmarks in the order they were
                            // added, with the commas already turned into spaces.
                            Assert.Equal(new[] { ("Notes", site.Root + "/notes.html"), ("Tip  A", site.Root + "/a.html"), ("127.0.0.1", site.Root + "/b.html") }, again.ChromeBrowser.BookMarks.Select(m => (m.text, m.url)));
                        }
                    }
                }
            }
            finally
            {
                Control.CheckForIllegalCrossThreadCalls = checkThreads;
                File.Delete(csv);
                // This runs after the delete, so the user's file replaces the test's file and is
                // never appended to it.
                if (saved != null) File.WriteAllText(csv, saved);
            }
        }

        [Fact]
        public void ImageLinksAreFoundInAPage()
        {
            string html = "<img src=\"/img/a.png?w=1\"><img src=\"/img/a.png\"><img src=\"http://other/b.JPG\"><img src=\"/c.svg\">"
                + "<a href=\"/img/d.gif\">drawing</a><a href=\"/x.html\">other</a>";
            // The private static method is called by reflection with the page's base URL and its
            // HTML. The expected list pins its rules. The query on /img/a.png is dropped and the
            // duplicate is listed once. The foreign .JPG keeps its case. The .svg image and the
            // link to x.html are left out. A linked .gif counts.
            object links = typeof(ChromePreview).GetMethod("GetImageLinksFromHtml", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { "http://127.0.0.1:8080", html });
            Assert.Equal(new[] { "http://127.0.0.1:8080/img/a.png", "http://other/b.JPG", "http://127.0.0.1:8080/img/d.gif" }, links);
        }

        /// <summary>
        /// With no images to download the progress dialog closes at once; the part form still
        /// opens with the page's heading and writes the part that DeSerializeArray reads back.
        /// A page's images, linked relative to the page or to its protocol, or with a quote (inch
        /// mark) in the name, are downloaded into the part.
        /// </summary>
        [Fact]
        public void AddPartWritesThePartThatIsReadBack()
        {
            // The setting is kept here so that the finally block can set it back after it is
            // pointed at the temporary folder.
            string before = RegSettings.SurferBuddy["ComponentFolder"];
            // The download tool is run from the program's folder, which here is the test host's.
            string curl = Path.Combine(Application.StartupPath, "curl.exe");
            // This is true only when the test itself copies curl.exe in, so a copy that was
            // already there is never deleted.
            bool placed = !File.Exists(curl);
            if (placed) File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "curl.exe"), curl);
            try
            {
                // The description is expected from the h2 heading with its spaces trimmed, not
                // from the title "Plain".
                Dictionary<string, byte[]> files = new Dictionary<string, byte[]> { ["/part.html"] = Page("<title>Plain</title><h2> Nylon spacer </h2>") };
                using (TempFolder parts = new TempFolder())
                using (TestSite site = new TestSite(files))
                using (frmMain form = new frmMain())
                {
                    RegSettings.SurferBuddy["ComponentFolder"] = parts.Root;
                    ChromePreview page = Open(form, site.Root + "/part.html");
                    string description = null;
                    AnswerDialogs(() => Click(page, "btnAddPart"), dialog =>
                    {
                        // Every modal dialog except Progressor reaches this callback, so any other
                        // dialog is left alone here and only the part form is filled in.
                        if (!(dialog is CreateWebPartForm)) return;
                        description = dialog.Controls.Find("textDescription", true)[0].Text;
                        dialog.Controls.Find("textPartNumber", true)[0].Text = "SP-5";
                        Click(dialog, "btnOK");
                    });
                    Assert.Equal("Nylon spacer", description);
                    // The part's Properties file holds, in order, the part number, the description
                    // and the page's URL.
                    string[] properties = frmMain.DeSerializeArray(Path.Combine(parts.Root, "SP-5", "Properties"));
                    Assert.Equal(new[] { "SP-5", "Nylon spacer", site.Root + "/part.html" }, properties);

                    files["/bolts/6in.html"] = Page("<h1>Bolt</h1><img src=\"img/side.png\"><img src=\"//" + site.Root.Substring(7) + "/img/top.png\">"
                        + "<a href='" + site.Root + "/img/6\"bolt.png'>6\" bolt</a>");
                    // TestSite serves from this same dictionary, so entries added now are answered
                    // at once. The quoted name is keyed by its percent-escaped form because a
                    // request's AbsolutePath keeps the escape.
                    files["/bolts/img/side.png"] = files["/img/top.png"] = files["/img/6%22bolt.png"] = Png();
                    page = Open(form, site.Root + "/bolts/6in.html");
                    // Open's check on HTML asks only that it be non-empty, which the spacer page's
                    // HTML also meets, so this waits for the bolt page's own heading.
                    WaitFor(() => page.HTML.Contains("Bolt"));
                    AnswerDialogs(() => Click(page, "btnAddPart"), dialog =>
                    {
                        if (!(dialog is CreateWebPartForm)) return;
                        dialog.Controls.Find("textPartNumber", true)[0].Text = "B-6";
                        Click(dialog, "btnOK");
                    });
                    // Ordinal order puts '6' (0x36) before 'P' (0x50), and 'P' before the
                    // lower-case 's' and 't'.
                    Assert.Equal(new[] { "6\"bolt.png", "Properties", "side.png", "top.png" }, Directory.GetFiles(Path.Combine(parts.Root, "B-6")).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));
                }
            }
            finally
            {
                RegSettings.SurferBuddy["ComponentFolder"] = before;
                if (placed) File.Delete(curl);
            }
        }

        [Fact]
        public void TabsOpenPagesSwitchWalkTheHistoryAndClose()
        {
            using (TestSite site = new TestSite(new[] { "A", "B", "C" }.ToDictionary(p => "/" + p + ".html", p => Page("<title>Page " + p + "</title>"))))
            using (frmMain form = new frmMain())
            {
                ChromeViewPanel browser = form.ChromeBrowser;
                ChromePreview first = Open(form, site.Root + "/A.html");
                // This navigates the first tab to page B, and then btnAdd opens a second tab,
                // which becomes the selected page.
                Type(browser, site.Root + "/B.html", "Page B");
                Click(browser, "btnAdd");
                ChromePreview second = browser.SelectedPage;
                Assert.NotSame(first, second);
                Type(browser, site.Root + "/C.html", "Page C");
                // The tab buttons show page titles, so the first tab now reads "Page B".
                Assert.Equal(new[] { "Page B", "Page C" }, browser.ktabPages.Select(t => t.btn.Text));

                ControlEvents.Raise(browser.ktabPages[0].btn, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Assert.Same(first, browser.SelectedPage);
                Assert.True(first.Visible && !second.Visible);
                // The panel's Url follows the selected tab, so it shows the first tab's page, B.
                Assert.Equal(site.Root + "/B.html", browser.Url);

                ToolStrip tools = (ToolStrip)first.Controls.Find("toolStripMain", true)[0];
                // Back goes to A in the first tab's own history, and Next returns it to B. Each
                // step waits for both the tab's Url and its title.
                tools.Items["toolStripButtonPrev"].PerformClick();
                WaitFor(() => first.Url == site.Root + "/A.html" && browser.ktabPages[0].btn.Text == "Page A");
                tools.Items["toolStripButtonNext"].PerformClick();
                WaitFor(() => first.Url == site.Root + "/B.html" && browser.ktabPages[0].btn.Text == "Page B");

                // Closing the selected first tab disposes its page and selects the one tab that is
                // left.
                Click(browser.ktabPages[0].btn, "btnClose");
                Assert.Same(second, browser.SelectedPage);
                Assert.True(first.IsDisposed && second.Visible);
                Assert.Equal("Page C", Assert.Single(browser.ktabPages).btn.Text);
            }
        }

        /// <summary>
        /// Shows the form, brings the browser tab forward and sets the panel's Url. It then waits
        /// until the selected page has HTML and holds exactly the URL asked for.
        /// </summary>
        static ChromePreview Open(frmMain form, string url)
        {
            form.Show();
            TabPage tab = (TabPage)form.Controls.Find("tabBrowser", true)[0];
            ((TabControl)tab.Parent).SelectedTab = tab;
            form.ChromeBrowser.Url = url;
            ChromePreview page = form.ChromeBrowser.SelectedPage;
            WaitFor(() => !string.IsNullOrEmpty(page.HTML) && page.Url == url);
            return page;
        }

        /// <summary>Types the address and Enter in the shown tab; waits for the title on the tab.</summary>
        static void Type(ChromeViewPanel browser, string url, string title)
        {
            Control address = browser.SelectedPage.Controls.Find("textUrl", true)[0];
            address.Text = url;
            ControlEvents.Raise(address, "OnKeyUp", new KeyEventArgs(Keys.Enter));
            // The wait is on the title shown on the selected tab's button rather than on the Url,
            // since the title comes only after the page has loaded.
            WaitFor(() => browser.ktabPages[browser.SelectedTabIndex].btn.Text == title);
        }

        /// <summary>
        /// The search covers all descendants. When no control has that name, [0] throws, and the
        /// cast throws when the control is not a Button.
        /// </summary>
        static void Click(Control parent, string name)
        {
            ((Button)parent.Controls.Find(name, true)[0]).PerformClick();
        }

        /// <summary>
        /// Runs click while a timer hands each modal dialog to answer; dialogs still open after 20 s
        /// are closed (and the test fails) so that it never hangs.
        /// </summary>
        static void AnswerDialogs(System.Action click, Action<Form> answer)
        {
            // The deadline is fixed before the click. A WinForms timer ticks through the message
            // loop, which the modal dialog keeps running, so ticks reach the UI thread while click
            // is still blocked.
            DateTime end = DateTime.Now.AddSeconds(20);
            bool timedOut = false;
            // A dialog stays in Application.OpenForms across ticks until it closes, so this set
            // makes answer run once per dialog.
            HashSet<Form> answered = new HashSet<Form>();
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        if (DateTime.Now > end)
                        {
                            timedOut = true;
                            dialog.Close();
                        }
                        else if (!(dialog is Progressor) && answered.Add(dialog)) answer(dialog);
                    }
                };
                timer.Start();
                // This returns only when the last dialog it opened has closed, either by the
                // answer or by the timeout above.
                click();
            }
            Assert.False(timedOut, "a dialog stayed open");
        }

        static byte[] Page(string body)
        {
            return Encoding.UTF8.GetBytes("<html><head></head><body>" + body + "</body></html>");
        }

        static byte[] Png()
        {
            // A blank 16 by 16 bitmap saved as PNG bytes serves as the favicon and as every
            // downloaded image.
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(16, 16))
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                return stream.ToArray();
            }
        }

    }

    /// <summary>Files served on 127.0.0.1 (a free port) while the test runs.</summary>
    sealed class TestSite : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly Dictionary<string, byte[]> files;

        public string Root { get; }

        /// <summary>Milliseconds each answer waits.</summary>
        public int Delay { get; set; }

        public TestSite(Dictionary<string, byte[]> files)
        {
            this.files = files;
            // Port 0 lets the system pick a free port. The probe is stopped so that HttpListener
            // can take the same port for the root URL.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Root = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener.Prefixes.Add(Root + "/");
            listener.Start();
            // A background thread does not keep the test process alive if Dispose is never
            // reached.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                // GetContext throws once Dispose has closed the listener, which ends the loop and
                // the thread.
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                // Delay is read for each request, so a change made during a test holds for every
                // later answer.
                Thread.Sleep(Delay);
                // AbsolutePath leaves out the query string, so "/x?y" is looked up as "/x". A path
                // not in the dictionary gets a 404 with an empty body.
                context.Response.StatusCode = files.TryGetValue(context.Request.Url.AbsolutePath, out byte[] body) ? 200 : 404;
                context.Response.OutputStream.Write(body ?? new byte[0], 0, body?.Length ?? 0);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            // Closing the listener makes the blocked GetContext in Serve throw, so the serving
            // thread returns.
            listener.Close();
        }
    }
}
