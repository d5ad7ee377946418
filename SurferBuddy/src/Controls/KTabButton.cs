/*
 * A tab header control. It paints a grey background, lighter when Selected, a divider on the right
 * edge, an optional 24x24 icon and a shortened title. Releasing the mouse anywhere on it raises
 * OnSelected, and its close button raises OnClose. On hover, a tooltip shows the full title kept
 * in ToolTipString.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SurferBuddy.Properties;

namespace SurferBuddy.Controls
{
	public class KTabButton : UserControl
	{
		bool _visibleCloseButton = true;

		public delegate void KTabButton_EventHandler(object sender, EventArgs e);
		public event KTabButton_EventHandler OnClose;
		public event KTabButton_EventHandler OnSelected;
		public bool VisibleCloseButton {
			get => _visibleCloseButton; 
		set {
				_visibleCloseButton = value;
				this.btnClose.Visible = value;
			} 
		}
		public bool _selected = false;
		public string Url { get; set; }

		Image _icon;
		public Image Icon {
			get => _icon; set {
				_icon = value;				 
				this.Invalidate();
			}
		}

		public bool Selected {
			get => _selected; set {
				_selected = value;
				this.Invalidate();
			}
		}
		public string _text = "";
		public string ToolTipString = "";
		/// <summary>
		/// The setter keeps the full value for the tooltip and shortens only what is painted. A
		/// title over 15 characters becomes its first 10 plus "...", so a 20-character title shows
		/// as 13 characters. A null value throws on Length.
		/// </summary>
		public string Text {
			get => _text;
			set {
				ToolTipString = value;
				_text = value.Length > 15 ? value.Substring(0, 10) + "..." : value;
				this.Invalidate();
			}
		}

		private System.ComponentModel.IContainer components = null;
		private KButton btnClose;
		private System.Windows.Forms.ToolTip toolTip;

		public KTabButton()
		{
			InitializeComponent();
			VisibleCloseButton = true;
			// ToolTipString is still empty at this point; the hover handlers show the current
			// string instead.
			toolTip.SetToolTip(this, ToolTipString);
			this.Font = new Font("Arial", 12);

			this.MouseEnter += KTabButton_MouseEnter;
			this.MouseLeave += KTabButton_MouseLeave;
		}

		private void KTabButton_MouseLeave(object sender, EventArgs e) {
			this.toolTip.Hide(this);
		}

		private void KTabButton_MouseEnter(object sender, EventArgs e) {
			this.toolTip.Show(ToolTipString, this);
		}

		/// <summary>
		/// Any mouse button raises OnSelected, and the sender is the tab.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp(e);
			OnSelected?.Invoke(this, e);
		}

		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			Color bkColor = Color.FromArgb(0xdd, 0xdd, 0xdd), foreColor = SystemColors.WindowText;
			if (_selected) {
				bkColor = Color.FromArgb(0xf8, 0xF8, 0xF8);
				foreColor = Color.Black;
			}
			using (SolidBrush brush = new SolidBrush(bkColor)) {
				e.Graphics.FillRectangle(brush, new RectangleF(0, 0, this.Width, this.Height));
			}
			// The close button's background is matched to the tab on every paint, so it follows
			// the selection colour.
			btnClose.BackColor = bkColor;
			using (Pen pen = new Pen(Color.FromArgb(0x77, 0x77, 0x77))) {
				e.Graphics.DrawLine(pen, this.Width - 1, 2, this.Width - 1, this.Height - 2);
			}
			if (this._icon != null) {
				e.Graphics.DrawImage(_icon, 2, 2, 24, 24);
			}
			// The text starts at x = 25, just right of the icon drawn from x = 2 with width 24.
			e.Graphics.DrawString(_text, this.Font, Brushes.Black, 25, 3);
		}

		private void btnClose_Click(object sender, EventArgs e) {
			OnClose?.Invoke(this, e);
		}

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.btnClose = new KButton();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.btnClose.FlatAppearance.BorderSize = 0;
			this.btnClose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnClose.Image = global::SurferBuddy.Properties.Resources.close_16;
			this.btnClose.Location = new System.Drawing.Point(144, 2);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(28, 28);
			this.btnClose.TabIndex = 0;
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// KTabButton
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.btnClose);
			this.MinimumSize = new System.Drawing.Size(60, 0);
			this.Name = "KTabButton";
			this.Size = new System.Drawing.Size(174, 32);
			this.ResumeLayout(false);
		}
	}
}
