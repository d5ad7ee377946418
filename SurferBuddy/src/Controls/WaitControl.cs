/*
 * A 50x50 busy indicator that animates by cycling 14 resource frames in a PictureBox. The timer
 * starts in the constructor and ticks every 200 ms, so a full cycle takes 2.8 seconds. While the
 * control is hidden, ticks change nothing and the frame position is kept.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SurferBuddy.Properties;

namespace SurferBuddy.Controls
{
	public class WaitControl : UserControl
	{
		/// <summary>
		/// Index of the next frame, 0 to 13. It is public, so it can be set from outside. A value
		/// outside that range shows no new frame on the next tick; it is incremented and, once at
		/// or above 14, goes back to 0.
		/// </summary>
		public int counter = 0;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Timer timer;
		private System.Windows.Forms.PictureBox pictureBox;

		public WaitControl()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			InitializeComponent();
			this.Width = this.Height = 50;
			timer.Start();
		}

		private void timer_Tick(object sender, EventArgs e) {
			if (this.Visible) {
				switch (counter) {
					case 0: pictureBox.Image = Resources.waiting_01; break;
					case 1: pictureBox.Image = Resources.waiting_02; break;
					case 2: pictureBox.Image = Resources.waiting_03; break;
					case 3: pictureBox.Image = Resources.waiting_04; break;
					case 4: pictureBox.Image = Resources.waiting_05; break;
					case 5: pictureBox.Image = Resources.waiting_06; break;
					case 6: pictureBox.Image = Resources.waiting_07; break;
					case 7: pictureBox.Image = Resources.waiting_08; break;
					case 8: pictureBox.Image = Resources.waiting_09; break;
					case 9: pictureBox.Image = Resources.waiting_10; break;
					case 10: pictureBox.Image = Resources.waiting_11; break;
					case 11: pictureBox.Image = Resources.waiting_12; break;
					case 12: pictureBox.Image = Resources.waiting_13; break;
					case 13: pictureBox.Image = Resources.waiting_14; break;
				}
				this.pictureBox.Invalidate();
				Console.WriteLine("Draw ---------------------" + counter);
				counter++;
				// After frame 13 (waiting_14), the next tick starts again at frame 0.
				if (counter >= 14) {
					counter = 0;
				}
			}
		}

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.pictureBox = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// timer
			// 
			this.timer.Interval = 200;
			this.timer.Tick += new System.EventHandler(this.timer_Tick);
			// 
			// pictureBox
			// 
			this.pictureBox.BackColor = System.Drawing.Color.Black;
			this.pictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBox.ErrorImage = global::SurferBuddy.Properties.Resources.waiting_01;
			this.pictureBox.Image = global::SurferBuddy.Properties.Resources.waiting_01;
			this.pictureBox.InitialImage = global::SurferBuddy.Properties.Resources.waiting_01;
			this.pictureBox.Location = new System.Drawing.Point(0, 0);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new System.Drawing.Size(50, 50);
			this.pictureBox.TabIndex = 0;
			this.pictureBox.TabStop = false;
			// 
			// WaitControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.DarkRed;
			this.Controls.Add(this.pictureBox);
			this.Name = "WaitControl";
			this.Size = new System.Drawing.Size(50, 50);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
