/*
 * A user control that shows one bookmark as a wide text button with a URL tooltip and a remove
 * button beside it. A click on the text raises onClickHandler and a click on remove raises
 * onDeleteHandler, each with the control itself as sender. The constructor shortens the text and
 * URL for display and fills an empty text from the URL's host. Where there is a favicon URL, the
 * icon is downloaded on a separate thread. BookMark holds the url, favicon URL and text, and its
 * ToString joins them with commas.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Utils;

namespace SurferBuddy.Controls {
	public class BookmarkItem : UserControl {
		public BookMark _bookMark = null;
		public BookMark bookMark { get => _bookMark; set => _bookMark = value; }

		public delegate void BookMark_Handler(Object sender);

		private Image icon;
		public event BookMark_Handler onClickHandler;
		public event BookMark_Handler onDeleteHandler;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button btnRemove;
		public System.Windows.Forms.Button btnText;
		private System.Windows.Forms.ToolTip toolTip;

		public BookmarkItem(BookMark bookMark) {
			this._bookMark = bookMark;

			InitializeComponent();
			// URLs longer than 100 characters are cut for the tooltip: a 130-character URL shows
			// its first 100 characters plus "...".
			toolTip.SetToolTip(btnText, bookMark.url.Length > 100 ? bookMark.url.Substring(0, 100) + "..." : bookMark.url);
			Font = new Font("Arial", 10);
			// The thread is created here but only started at the end of the constructor, after the
			// favicon check.
			Thread t = new Thread(loadIcon);
			if (bookMark.text == "") {
				Uri uri = new Uri(bookMark.url);
				bookMark.text = uri.Host;
			}

			// The two leading spaces keep the text clear of the icon. Texts over 30 characters
			// become 30 characters plus "...".
			btnText.Text = "  " + (bookMark.text.Length > 30 ? bookMark.text.Substring(0, 30) + "..." : bookMark.text);
			btnText.TextAlign = ContentAlignment.MiddleLeft;
			btnText.ImageAlign = ContentAlignment.MiddleLeft;

			// Only a favicon_url that starts with "http" is fetched; other bookmarks show no icon.
			if (bookMark.favicon_url?.StartsWith("http") != true) {
				return;
			}
			// The control is passed as the thread parameter because loadIcon is static.
			t.Start(this);
		}

		/// <summary>
		/// Runs on its own thread; the image is set on the button's thread. Any failure to fetch or
		/// decode the icon is swallowed, and the button stays without an image.
		/// </summary>
		private static void loadIcon(Object param) {
			try {
				BookmarkItem bi = (BookmarkItem)param;
				System.IO.Stream s = new System.IO.MemoryStream(new WebClient().DownloadData(bi.bookMark.favicon_url));
				bi.icon = Image.FromStream(s);
				// Only the width is checked; any icon not 16 pixels wide is scaled to 16x16.
				if (bi.icon.Width != 16) {
					bi.icon = ImageUtils.ResizeImage(bi.icon, 16, 16);
				}

				if (bi.InvokeRequired) {
					bi.BeginInvoke(new MethodInvoker(() => bi.btnText.Image = bi.icon));
					return;
				}
				bi.btnText.Image = bi.icon;
			}
			catch (Exception) { }
		}


		private void btnRemove_Click(object sender, EventArgs e) {
			onDeleteHandler?.Invoke(this);
		}
		private void btnText_Click(object sender, EventArgs e) {
			onClickHandler?.Invoke(this);
		}

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.btnText = new System.Windows.Forms.Button();
			this.btnRemove = new System.Windows.Forms.Button();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// btnText
			// 
			this.btnText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.btnText.FlatAppearance.BorderSize = 0;
			this.btnText.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.857143F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnText.Location = new System.Drawing.Point(3, 0);
			this.btnText.Name = "btnText";
			this.btnText.Size = new System.Drawing.Size(290, 32);
			this.btnText.TabIndex = 1;
			this.btnText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnText.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnText.UseVisualStyleBackColor = true;
			this.btnText.Click += new System.EventHandler(this.btnText_Click);
			// 
			// btnRemove
			// 
			this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnRemove.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.btnRemove.FlatAppearance.BorderSize = 0;
			this.btnRemove.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnRemove.Image = global::SurferBuddy.Properties.Resources.remove;
			this.btnRemove.Location = new System.Drawing.Point(290, 0);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new System.Drawing.Size(40, 32);
			this.btnRemove.TabIndex = 0;
			this.btnRemove.UseVisualStyleBackColor = true;
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// BookmarkItem
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.btnRemove);
			this.Controls.Add(this.btnText);
			this.Name = "BookmarkItem";
			this.Size = new System.Drawing.Size(333, 32);
			this.ResumeLayout(false);
		}
	}

	/// <summary>
	/// Plain holder for one bookmark's link, icon address and label; BookmarkItem reads all three
	/// and may fill text.
	/// </summary>
	public class BookMark {
		public string url {
			set; get;
		}
		public string favicon_url {
			set; get;
		}
		public string text {
			set; get;
		}

		public override string ToString() {
			return text + "," + url + "," + favicon_url;
		}
	}
}
