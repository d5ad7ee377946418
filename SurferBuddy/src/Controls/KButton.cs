/*
 * A button that never shows focus cues and repaints when it gets focus. When focused, it also
 * draws a border in its own back colour with the style None.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SurferBuddy.Controls{
class KButton : Button{
		protected override void OnPaint(PaintEventArgs pevent) {
			base.OnPaint(pevent);
			if (Focused) {
				ControlPaint.DrawBorder(pevent.Graphics, ClientRectangle, BackColor,ButtonBorderStyle.None);
			}
		}
		protected override bool ShowFocusCues {
			get {
				return false;
			}
		}
		protected override void OnGotFocus(EventArgs e) {
			Invalidate();
		}
	}
}
