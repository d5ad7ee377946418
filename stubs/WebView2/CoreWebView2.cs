// Stand-in for Microsoft.Web.WebView2.Core.CoreWebView2, the browser engine behind the WebView2
// control, which cannot run here. It loads a page over HTTP(S) or from a file off the UI thread,
// reads its title, icon and text (HtmlAgilityPack), raises the page events on the UI thread and keeps
// the back/forward history. It runs no scripts except reading the page's HTML.
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace Microsoft.Web.WebView2.Core
{
    public class CoreWebView2
    {
        static readonly string[] Blocks = { "p", "div", "br", "li", "tr", "h1", "h2", "h3", "h4", "h5", "h6", "ul", "ol", "table", "pre", "hr", "form", "section", "article", "header", "footer", "nav", "blockquote", "dt", "dd" };

        readonly WinForms.WebView2 view;
        readonly List<string> history = new List<string>();
        int historyIndex = -1;
        int navigation;
        string html = "";

        internal CoreWebView2(WinForms.WebView2 view)
        {
            this.view = view;
        }

        public string Source { get; private set; } = "about:blank";
        public string DocumentTitle { get; private set; } = "";
        public string FaviconUri { get; private set; } = "";
        internal string Text { get; private set; } = "";

        public event EventHandler<CoreWebView2SourceChangedEventArgs> SourceChanged;
        public event EventHandler<object> DocumentTitleChanged;
        public event EventHandler<object> FaviconChanged;
        public event EventHandler<CoreWebView2NavigationCompletedEventArgs> NavigationCompleted;

        /// <summary>Starts loading an absolute http(s) or file URI; the events follow when it is loaded.</summary>
        public void Navigate(string uri)
        {
            if (!Uri.TryCreate(uri, UriKind.Absolute, out Uri address))
                throw new ArgumentException("Not an absolute URI: " + uri, nameof(uri));
            history.RemoveRange(historyIndex + 1, history.Count - historyIndex - 1);
            history.Add(address.AbsoluteUri);
            historyIndex = history.Count - 1;
            Load(address);
        }

        internal void GoBack()
        {
            if (historyIndex > 0) Load(new Uri(history[--historyIndex]));
        }

        internal void GoForward()
        {
            if (historyIndex < history.Count - 1) Load(new Uri(history[++historyIndex]));
        }

        /// <summary>Only "document.documentElement.outerHTML" runs: it gives the page's HTML as a JSON string.</summary>
        public Task<string> ExecuteScriptAsync(string javaScript)
        {
            if (javaScript.Trim().TrimEnd(';') != "document.documentElement.outerHTML")
                return Task.FromException<string>(new NotSupportedException("The WebView2 stand-in runs no scripts: " + javaScript));
            HtmlDocument doc = new HtmlDocument();
            doc.LoadHtml(html);
            HtmlNode root = doc.DocumentNode.SelectSingleNode("/html");
            return Task.FromResult(System.Text.Json.JsonSerializer.Serialize(root != null ? root.OuterHtml : html));
        }

        /// <summary>Writes a PNG of what the control shows.</summary>
        public Task CapturePreviewAsync(CoreWebView2CapturePreviewImageFormat imageFormat, Stream imageStream)
        {
            using (Bitmap bitmap = new Bitmap(Math.Max(1, view.Width), Math.Max(1, view.Height)))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    view.Render(g, new Rectangle(Point.Empty, bitmap.Size));
                }
                bitmap.Save(imageStream, ImageFormat.Png);
            }
            return Task.CompletedTask;
        }

        /// <summary>Fetches on a worker thread; the newest load alone is shown, on the caller's (UI) thread.</summary>
        void Load(Uri address)
        {
            int id = ++navigation;
            SynchronizationContext ui = SynchronizationContext.Current;
            Task.Run(() =>
            {
                Page page = Fetch(address);
                SendOrPostCallback show = _ => { if (id == navigation) Show(page); };
                if (ui != null) ui.Post(show, null);
                else view.BeginInvoke(show, new object[] { null });
            });
        }

        class Page
        {
            public Uri Address;
            public string Html = "";
            public string Error;
        }

        static Page Fetch(Uri address)
        {
            Page page = new Page { Address = address };
            try
            {
                if (address.IsFile)
                {
                    page.Html = File.ReadAllText(address.LocalPath);
                    return page;
                }
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(address);
                request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), EncodingOf(response.ContentType)))
                {
                    page.Html = reader.ReadToEnd();
                    page.Address = response.ResponseUri;
                }
            }
            catch (Exception ex)
            {
                page.Error = ex.Message;
            }
            return page;
        }

        static Encoding EncodingOf(string contentType)
        {
            Match charset = Regex.Match(contentType ?? "", @"charset=""?([\w-]+)", RegexOptions.IgnoreCase);
            try
            {
                return charset.Success ? Encoding.GetEncoding(charset.Groups[1].Value) : Encoding.UTF8;
            }
            catch (ArgumentException)
            {
                return Encoding.UTF8;
            }
        }

        /// <summary>Sets the source, title, icon and text of the loaded page and raises the events in that order.</summary>
        void Show(Page page)
        {
            bool success = page.Error == null;
            html = page.Html;
            HtmlDocument doc = new HtmlDocument();
            doc.LoadHtml(html);
            Text = success ? TextOf(doc) : "This page could not be loaded.\n\n" + page.Error;
            view.Invalidate();

            Source = page.Address.AbsoluteUri;
            SourceChanged?.Invoke(this, new CoreWebView2SourceChangedEventArgs());

            string title = doc.DocumentNode.SelectSingleNode("//title")?.InnerText;
            title = string.IsNullOrWhiteSpace(title) ? Source : HtmlEntity.DeEntitize(title).Trim();
            if (title != DocumentTitle)
            {
                DocumentTitle = title;
                DocumentTitleChanged?.Invoke(this, null);
            }

            string favicon = success ? FaviconOf(doc, page.Address) : FaviconUri;
            if (favicon != FaviconUri)
            {
                FaviconUri = favicon;
                FaviconChanged?.Invoke(this, null);
            }

            NavigationCompleted?.Invoke(this, new CoreWebView2NavigationCompletedEventArgs(success));
        }

        /// <summary>The page's icon link, else /favicon.ico of an http(s) host.</summary>
        static string FaviconOf(HtmlDocument doc, Uri address)
        {
            HtmlNode link = doc.DocumentNode.SelectNodes("//link[@rel and @href]")?
                .FirstOrDefault(l => l.GetAttributeValue("rel", "").ToLowerInvariant().Split(' ').Contains("icon"));
            if (link != null && Uri.TryCreate(address, HtmlEntity.DeEntitize(link.GetAttributeValue("href", "")), out Uri icon))
                return icon.AbsoluteUri;
            return address.Scheme.StartsWith("http") ? new Uri(address, "/favicon.ico").AbsoluteUri : "";
        }

        static string TextOf(HtmlDocument doc)
        {
            StringBuilder text = new StringBuilder();
            AppendText(doc.DocumentNode.SelectSingleNode("//body") ?? doc.DocumentNode, text);
            string lines = Regex.Replace(text.ToString(), @" *\n[ \n]*", m => m.Value.Count(c => c == '\n') > 1 ? "\n\n" : "\n");
            return lines.Trim();
        }

        static void AppendText(HtmlNode node, StringBuilder text)
        {
            if (node.NodeType == HtmlNodeType.Comment || node.Name == "script" || node.Name == "style" || node.Name == "head")
                return;
            if (node.NodeType == HtmlNodeType.Text)
            {
                text.Append(Regex.Replace(HtmlEntity.DeEntitize(node.InnerText), @"\s+", " "));
                return;
            }
            bool block = Blocks.Contains(node.Name);
            if (block) text.Append('\n');
            foreach (HtmlNode child in node.ChildNodes)
            {
                AppendText(child, text);
            }
            if (block) text.Append('\n');
        }
    }

    public class CoreWebView2NavigationCompletedEventArgs : EventArgs
    {
        internal CoreWebView2NavigationCompletedEventArgs(bool isSuccess)
        {
            IsSuccess = isSuccess;
        }

        public bool IsSuccess { get; }
    }

    public class CoreWebView2SourceChangedEventArgs : EventArgs
    {
    }

    public enum CoreWebView2CapturePreviewImageFormat
    {
        Png
    }
}
