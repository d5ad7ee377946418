/*
 * A panel that paints one image inside a base rectangle, drawRect, and applies pan, zoom and
 * rotation only at paint time. FitScreen and AutoFit compute drawRect and reset zoom and pan.
 * Setting Image calls FitScreen, and the first resize with an image calls it again. Left-drag
 * pans, right-drag rotates by the horizontal mouse movement and shows the angle, and the wheel
 * zooms. Optional watermark text is drawn over everything, once or tiled across the panel.
 * MousePrePoint is shared by the mouse handlers as the last known pointer position.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;


namespace SurferBuddy.Controls {
    public class ImagePane : Panel {
        private Image _image;
        public Image Image {
            get => _image; set {
                _image = value;
                this.FitScreen();
                this.Invalidate();
            }
        }
        /// <summary>
        /// Zoom scales drawRect about its centre when painting; drawRect itself stays unchanged.
        /// </summary>
        public float Zoom = 1.0F;
        public PointF Offset = new PointF(0, 0);
        public System.Drawing.RectangleF drawRect = new System.Drawing.RectangleF();
        private float rotate; //如果你不希望图像旋转，就设置这个值=0 
        public float Rotate {
            get => rotate; set {
                rotate = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Kept up to date by mouse down, move and up, so each move's delta is measured from the
        /// previous event.
        /// </summary>
        private PointF MousePrePoint = new PointF();
        public ImagePane() {
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}

		/// <summary>
		/// The pane disposes the image it holds, so an Image handed to it is not usable after the
		/// pane is disposed.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (this._image != null) {
				this._image.Dispose();
				this._image = null;
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Fills the panel's width, or its height where the image is relatively taller than the
		/// panel, keeping the aspect ratio. Example: a 800x400 image in a 400x300 panel gives
		/// ratio ≈ 1.998, width 400, height ≈ 200.2, Y ≈ 49.9.
		/// </summary>
		public void FitScreen() {
			if (_image == null) {
				return;
			}
			Zoom = 1F;
			this.Offset.X = 0;
			this.Offset.Y = 0;

			float ratio = (float)_image.Width / (_image.Height + 0.5f);
			if (this.Height * ratio > this.Width) {
				this.drawRect.X = 0;
				this.drawRect.Width = this.Width;
				this.drawRect.Height = (float)this.Width / ratio;
				this.drawRect.Y = (this.Height - drawRect.Height) / 2;
			}
			else {
				this.drawRect.Y = 0;
				this.drawRect.Height = this.Height;
				this.drawRect.Width = (float)this.Height * ratio;
				this.drawRect.X = (this.Width - drawRect.Width) / 2;
			}
		}

		/// <summary>
		/// Same layout as FitScreen, except that an image smaller than the panel keeps its own
		/// pixel size, centred. Example: a 200x100 image in a 400x300 panel gives ratio ≈ 1.99; 300
		/// × 1.99 &gt; 400 and 200 ≤ 400, so drawRect is 200x100 at X = 100, Y = 100. Unlike
		/// FitScreen, the offset is reset even with no image.
		/// </summary>
		public void AutoFit() {
			this.Offset.X = 0;
			this.Offset.Y = 0;

			if (_image == null) {
				return;
			}
			Zoom = 1F;

			float ratio = (float)_image.Width / (_image.Height + 0.5f);
			if (this.Height * ratio > this.Width) {
				if (_image.Width > this.Width) {
					this.drawRect.X = 0;
					this.drawRect.Width = this.Width;
					this.drawRect.Height = (float)this.Width / ratio;
					this.drawRect.Y = (this.Height - drawRect.Height) / 2;
				}
				else {
					// Integer division, so an odd gap drops the half pixel: (301 - 100) / 2 gives
					// 100.
					this.drawRect.Y = (this.Height - _image.Height) / 2;
					this.drawRect.Height = _image.Height;

					this.drawRect.Width = _image.Width;
					this.drawRect.X = (this.Width - _image.Width) / 2;
				}
			}
			else {
				if (_image.Height > this.Height) {
					this.drawRect.Y = 0;
					this.drawRect.Height = this.Height;
					this.drawRect.Width = (float)this.Height * ratio;
					this.drawRect.X = (this.Width - drawRect.Width) / 2;
				}
				else {
					this.drawRect.Y = (this.Height - _image.Height) / 2;
					this.drawRect.Height = _image.Height;

					this.drawRect.Width = _image.Width;
					this.drawRect.X = (this.Width - _image.Width) / 2;
				}
			}
		}
		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			e.Graphics.FillRectangle(Brushes.White, 0, 0, this.Width, this.Height);
			if (Image != null) {
				// Rotation turns about drawCenter, the middle of drawRect, and Offset shifts the
				// result. The matrix is reset after drawing, so the watermark and angle text are
				// not moved.
				Matrix matrix = new Matrix();
				RectangleF dr = new RectangleF();
				dr.X = 0;
				dr.Y = 0;
				dr.Height = 0;
				dr.Width = 0;
				PointF drawCenter = new PointF(drawRect.Width / 2 + drawRect.X, drawRect.Height / 2 + drawRect.Y);
				matrix.Translate(Offset.X, Offset.Y);
				matrix.RotateAt(Rotate, drawCenter);

				// The zoomed rectangle keeps drawRect's centre. Example: drawRect 400x200 at (0,
				// 50) with Zoom 1.5 has centre (200, 150), so dr is 600x300 at (-100, 0).
				dr.X = drawCenter.X - (drawRect.Width * Zoom) * 0.5f;
				dr.Y = drawCenter.Y - (drawRect.Height * Zoom) * 0.5f;
				dr.Width = drawRect.Width * Zoom;
				dr.Height = drawRect.Height * Zoom;

				e.Graphics.Transform = matrix;
				e.Graphics.DrawImage(Image, dr.X, dr.Y, dr.Width, dr.Height);

				e.Graphics.ResetTransform();
				matrix.Dispose();
			}
			if (WaterMarkText != "") {
				e.Graphics.ResetTransform();
				string text = WaterMarkText;
				Font font = WaterMarkFont;
				float drawX_WaterMark = 0, drawY_WaterMark = 0;

				StringFormat sf = new StringFormat();

				SolidBrush backColor = new SolidBrush(WaterMarkBackColor);
				SolidBrush foreColor = new SolidBrush(WaterMarkForeColor);
				// The do-while draws at least one tile at the top-left. Tiling continues only when
				// WaterMarkWallpaper is set.
				do {
					SizeF size = e.Graphics.MeasureString(text, font);
					RectangleF rect = new RectangleF(drawX_WaterMark, drawY_WaterMark, size.Width, size.Height);
					e.Graphics.FillRectangle(backColor, rect);
					e.Graphics.DrawString(text, font, foreColor, drawX_WaterMark, drawY_WaterMark, sf);

					drawX_WaterMark += size.Width;
					// A row wraps only after a tile has already crossed the right edge, so the
					// last tile in each row may run past it.
					if (drawX_WaterMark > this.Width) {
						drawX_WaterMark = 0;
						drawY_WaterMark += size.Height;
					}
				} while (WaterMarkWallpaper && drawY_WaterMark < this.Height);
				sf.Dispose();
				backColor.Dispose();
				foreColor.Dispose();
			}

			// Shown only during a right-drag, because mouse up and a left-drag clear IsRotating.
			if (this.IsRotating) {
				Font rotateTxtFont = new Font("Arial", 18, System.Drawing.FontStyle.Bold);
				e.Graphics.DrawString(rotate.ToString() + "°", rotateTxtFont, Brushes.Red, new PointF(this.Width / 2 - 20, this.Height / 2));
				rotateTxtFont.Dispose();
			}
		}

		protected override void OnResize(EventArgs eventargs) {
			base.OnResize(eventargs);
			if (_image == null) {
				return;
			}
			// Only the first resize that happens with an image loaded refits. Later resizes keep
			// the current drawRect, scaled for the old size.
			if (!IsInitialized) {
				FitScreen();

				IsInitialized = true;
			}
		}
		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove(e);

			float deltaX = e.X - MousePrePoint.X;
			float deltaY = e.Y - MousePrePoint.Y;
			if (e.Button == MouseButtons.Left) {
				Offset.X += deltaX;
				Offset.Y += deltaY;
				this.IsRotating = false;
				this.Invalidate();
			}
			else if (e.Button == MouseButtons.Right) {
				// One degree per pixel of horizontal movement. C#'s % keeps the sign, so the angle
				// stays between -360 and 360 (for example -30 stays -30). The Rotate setter
				// repaints, so no Invalidate is needed here.
				this.Rotate += deltaX;
				this.Rotate = this.Rotate % 360;
				this.IsRotating = true;
			}

			MousePrePoint.X = e.X;
			MousePrePoint.Y = e.Y;
		}

		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown(e);
			MousePrePoint.X = e.X;
			MousePrePoint.Y = e.Y;
		}

		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp(e);
			MousePrePoint.X = e.X;
			MousePrePoint.Y = e.Y;
			// After a rotate drag, the parent's context menu is hidden if it has one.
			if (IsRotating) {
				Parent.ContextMenuStrip?.Hide();
			}

			this.IsRotating = false;
			this.Invalidate();
		}

		protected override void OnMouseWheel(MouseEventArgs e) {
			base.OnMouseWheel(e);
			// Each wheel event steps zoom by 0.1, whatever the size of Delta, down to no less
			// than 0.1.
			if (e.Delta > 0) {
				this.Zoom += 0.1f;
			}
			else if (e.Delta < 0) {
				this.Zoom = Math.Max(this.Zoom - 0.1f, 0.1f);
			}

			this.Invalidate();
		}

		protected override void OnCreateControl() {
			base.OnCreateControl();
		}

		/// <summary>
		/// Renders the whole panel, watermark included, through DrawToBitmap. The caller owns and
		/// disposes the returned bitmap.
		/// </summary>
		public Bitmap GetVisibleBitmap() {
			Bitmap bm = new Bitmap(this.Width, this.Height);
			this.DrawToBitmap(bm, new Rectangle(0, 0, bm.Width, bm.Height));
			return bm;
		}

		public string WaterMarkText {
			get => waterMarkText; set {
				waterMarkText = value;
				this.Invalidate();
			}
		}
		public Color WaterMarkBackColor {
			get => waterMarkBackColor; set {
				waterMarkBackColor = value;
				this.Invalidate();
			}
		}
		public Color WaterMarkForeColor {
			get => waterMarkForeColor; set {
				waterMarkForeColor = value;
				this.Invalidate();
			}
		}
		public Font WaterMarkFont {
			get => waterMarkFont; set {
				waterMarkFont = value;
				this.Invalidate();
			}
		}
		private string waterMarkText = "";
		private Color waterMarkBackColor = Color.White;
		private Color waterMarkForeColor = Color.Black;
		private Font waterMarkFont = new Font("Arial", 16);
		public bool WaterMarkWallpaper {
			get => waterMarkWallpaper; set {
				waterMarkWallpaper = value;
				this.Invalidate();
			}
		}

		public bool IsInitialized { get; private set; }
		private bool waterMarkWallpaper = false;

		private bool IsRotating = false;
	}
}
