/*
 * Shows a drawing file as a zoomable, pannable preview inside a WinForms control. LoadFile and
 * Preview only record the path and raise a request flag. A polling timer then starts the
 * background worker, whose ProcessLoadFile reads the file into a DxfActionObject, fits the zoom to
 * the control and sizes the scrollbars through Control.Invoke. A second timer repaints whenever
 * RequestRedraw is set, and the request timer sets it on every tick while no load is pending or
 * running, so the view refreshes continuously. Painting moves the origin to the middle of the
 * visible area, and displayScrollbar must run before setScrollbarValues because it computes the
 * canvas size, view size and bar visibility that the latter reads.
 */
using SurferBuddy.ActionObjects;
using SurferBuddy.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace SurferBuddy.PreviewControls
{
    public class DxfViewer : UserControl, IPreview
    {
        /// <summary>
        /// Typed signatures for the static setters below, so scrollbar properties can be passed
        /// with their arguments to Control.Invoke and applied on the UI thread even when
        /// ProcessLoadFile runs on the worker thread.
        /// </summary>
        private delegate void ChangeCtrlVisibleDelegate(Control ctrl, bool visible);
        private delegate void ChangeCtrlHeightDelegate(Control ctrl, int val);
        private delegate void ChangeCtrlWidthDelegate(Control ctrl, int val);
        private delegate void ChangeCtrlLocationDelegate(Control ctrl, Point pt);
        private delegate void ChangeCtrlLargeChangeDelegate(ScrollBar ctrl, int val);
        private delegate void ChangeCtrlSmallChangeDelegate(ScrollBar ctrl, int val);
        private delegate void ChangeCtrlMaximumDelegate(ScrollBar ctrl, int val);
        /// <summary>
        /// Property view of the SourceFilePath field; setting it only stores the path and does not
        /// queue a load.
        /// </summary>
        public string SOURCEFILEPATH { get { return SourceFilePath; } set { SourceFilePath = value; } }
        
        public string SourceFilePath = "";
        public string SourcePartNumber = "";
        /// <summary>
        /// Polled by timer_Tick, which invalidates the control and clears the flag; set by the
        /// wheel handler and by timerRequest_Tick whenever the worker is idle.
        /// </summary>
        public bool RequestRedraw = false;
        /// <summary>
        /// Polled by timerRequest_Tick; it stays set while the worker is busy, so a load asked for
        /// during another load starts on a later tick and reads the newest SourceFilePath.
        /// </summary>
        public bool RequestLoadFile = false;
        public bool IsLoaded = false;
        private IContainer components;
        private BackgroundWorker backgroundWorker;
        private Timer timer;
        public Color BackGroundColor { get; set; }
        public Color ForegroundColor { get; set; }

        /// <summary>
        /// Null until the first successful load; drawing and scrollbar methods return early while
        /// it is null, and ProcessLoadFile replaces it as a whole rather than changing it in place.
        /// </summary>
        public ActionObjects.DxfActionObject actionObject = null;
        private Timer timerRequest;
        private VScrollBar vScrollBar;
        private HScrollBar hScrollBar;
        /// <summary>
        /// Size of the part of the control not covered by visible scrollbars, worked out by
        /// displayScrollbar; Paint centres the drawing on it.
        /// </summary>
        private int viewRectWidth;
        private int viewRectHeight;
        /// <summary>
        /// Data extent times zoom, in pixels; set by displayScrollbar and used to decide scrollbar
        /// visibility and ranges.
        /// </summary>
        private SizeF canvasSize;
        /// <summary>
        /// Pixels per data unit; fitted by ProcessLoadFile and scaled by the mouse wheel.
        /// </summary>
        private float zoom = 1.0f;
        private PointF ptDown;
        /// <summary>
        /// Last mouse position during a left drag; each move pans by the difference from it.
        /// </summary>
        private PointF ptPrevMove;
        
        /// <summary>
        /// Double buffering with all painting in WM_PAINT keeps the frequent timer-driven repaints
        /// from flickering. Both timers start at once, so requests are polled even before a file is
        /// given.
        /// </summary>
        public DxfViewer()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            InitializeComponent();
            this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.DxfViewer_MouseWheel);

            timer.Start();
            timerRequest.Start();

            this.BackGroundColor = Color.White;
            this.ForegroundColor = Color.Black;
        }
        
        /// <summary>
        /// One notch up multiplies zoom by 1.1 and one notch down by 0.9, so up then down leaves
        /// 0.99 of the start (2.0 becomes 2.2, then 1.98). The scrollbars are then resized and
        /// re-ranged for the new canvas size, and a repaint is queued.
        /// </summary>
        private void DxfViewer_MouseWheel(object sender, MouseEventArgs e)
        {
            if (e.Delta > 0)
            {
                zoom *= 1.1f;
            }
            else
            {
                zoom -= zoom * 0.1f;
            }

            displayScrollbar();
            setScrollbarValues();
            RequestRedraw = true;
        }

        
        /// <summary>
        /// Only records the path and raises the request; the file is read later on the worker
        /// thread, so the real outcome is not known here and the method returns true for any path.
        /// </summary>
        public Boolean LoadFile(string szfilename)
        {
            SourceFilePath = szfilename;
            RequestLoadFile = true;
            return true;
        }

        public void Preview(string path)
        {
            LoadFile(path);
        }
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            ProcessLoadFile();
        }
        private void timer_Tick(object sender, EventArgs e)
        {
            if (RequestRedraw)
            {
                Invalidate();
                RequestRedraw = false;
            }
        }
        private void timerRequest_Tick(object sender, EventArgs e)
        {
            // if there is a worker active, do not send another request                        
            if (RequestLoadFile)
            {
                if (backgroundWorker.IsBusy)
                    return;
                // The flag is cleared before the worker starts, so a LoadFile call during this run
                // sets it again and queues one more load.
                RequestLoadFile = false;
                backgroundWorker.RunWorkerAsync();
            }
            else
            {
                // With no load pending and the worker idle, every tick asks for a repaint; this is
                // how drag panning, which sets scrollbar values without raising a Scroll event,
                // reaches the screen.
                if (!backgroundWorker.IsBusy)
                    RequestRedraw = true;
            }            
        }
        /// <summary>
        /// Runs on the worker thread. Returns false when the reader refuses the file and true once
        /// the new object is shown; zoom, canvas size and scrollbars are all recomputed for the new
        /// data.
        /// </summary>
        public Boolean ProcessLoadFile()
        {
            var extension = Path.GetExtension(SourceFilePath).ToUpper();
            
            // The file loads into this local; the viewer's field takes the object only once it is
            // loaded and prepared, so a paint meanwhile never walks a half-read file, and a file the
            // reader refuses leaves the viewer as it was (with no scrollbars when it shows nothing).
            var actionObject = new SurferBuddy.ActionObjects.DxfActionObject();
            if (!actionObject.LoadFile(SourceFilePath))
            {
                displayScrollbar();
                return false;
            }
            actionObject.PrepareDrawObjectForGdiplus();

            float dataWidth = actionObject.XMax - actionObject.XMin;
            float dataHeight = actionObject.YMax - actionObject.YMin;
            float dataSize = dataWidth > dataHeight ? dataWidth : dataHeight;
            // The longer data side is fitted into the matching control side less a 100 pixel
            // margin. Example: data 200 wide by 50 high in a 622 wide control gives zoom = 522 /
            // 200 = 2.61. Zero-size data (no lines, or all at one point) keeps the zoom as it is.
            float ViewPortSize = dataWidth > dataHeight ? this.Width - 100 : this.Height - 100;
            if (dataSize > 0)
                zoom = ViewPortSize / dataSize;
            // The object shown before is disposed on the UI thread, where the paint walks it.
            var shown = this.actionObject;
            this.actionObject = actionObject;
            if (shown != null)
                Invoke(new MethodInvoker(shown.Dispose));
            // Scrollbars are sized after the swap, so canvasSize is taken from the new data and
            // the fitted zoom.
            displayScrollbar();
            setScrollbarValues();

            return true;
        }


        private void DxfViewer_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            Matrix myMatrix = new Matrix();
            
            // fill entire rect with background color
            e.Graphics.FillRectangle(new SolidBrush(BackGroundColor),
                new RectangleF(0, 0, Width, Height));

            // The translation puts (0,0) at the middle of the visible area, which the centred
            // coordinates of draw_context rely on.
            myMatrix.Translate(viewRectWidth / 2, viewRectHeight / 2, MatrixOrder.Append);
            e.Graphics.Transform = myMatrix;
            draw_context(e.Graphics);
        }
        /// <summary>
        /// Fills a canvas-sized rectangle centred in the visible area and marks a 4-pixel red dot
        /// offset from its top-left corner by XMax and YMax times zoom. Coordinates subtract the
        /// view centre because the method expects the translated Graphics that Paint sets up.
        /// </summary>
        public void drawGrid(System.Drawing.Graphics g)
        {
            if (actionObject == null) return;
            
            PointF center = new PointF(viewRectWidth / 2, viewRectHeight / 2);

            PointF canvasRectPoint = new PointF((viewRectWidth - canvasSize.Width) / 2,
                                             (viewRectHeight - canvasSize.Height) / 2);
            g.FillRectangle(Brushes.DarkBlue, canvasRectPoint.X - center.X, canvasRectPoint.Y - center.Y, canvasSize.Width, canvasSize.Height);

            //draw device origin
            PointF deviceOrigin = new PointF(canvasRectPoint.X - center.X - (actionObject.XMax) * zoom,
                canvasRectPoint.Y - center.Y - (actionObject.YMax) * zoom);
            g.FillEllipse(Brushes.Red, deviceOrigin.X - 2, deviceOrigin.Y - 2, 4, 4);
        }

        /// <summary>
        /// Each point maps as x*zoom - center.X and (YMax - (y - YMin))*zoom - center.Y, which
        /// flips Y within the data range so that larger Y is drawn higher. Example: with YMin 0,
        /// YMax 50, zoom 2 and no vertical bar, center.Y is 50, so y = 50 lands 50 pixels above the
        /// middle and y = 0 lands 50 pixels below it.
        /// </summary>
        public void draw_context(System.Drawing.Graphics g)
        {
            if (actionObject == null) return;

            // set up pens to draw everything at hand
            Pen lp = new Pen(Brushes.White);

            PointF center;
            center = new PointF();

            // A WinForms scrollbar moved by the user stops at Maximum - LargeChange + 1, so any
            // value in the last page is treated as Maximum to bring the far edge into view.
            // Example: with Maximum 200 and LargeChange 20, values from 180 up snap to 200.
            int Hvalue = hScrollBar.Value;
            if (hScrollBar.Value >= (hScrollBar.Maximum - hScrollBar.LargeChange))
            {
                Hvalue = hScrollBar.Maximum;
            }
            int Vvalue = vScrollBar.Value;
            if (vScrollBar.Value >= (vScrollBar.Maximum - vScrollBar.LargeChange))
            {
                Vvalue = vScrollBar.Maximum;
            }

            // The data centre in pixels, shifted by the scroll offset. A value of Maximum / 2
            // leaves the drawing centred, while 0 shifts it right (or down) by Maximum / 2,
            // showing its left (or top) part. A hidden bar adds no offset.
            center.X = ((actionObject.XMax + actionObject.XMin) / 2) * zoom - (hScrollBar.Visible ? hScrollBar.Maximum / 2 - Hvalue : 0);
            center.Y = ((actionObject.YMax + actionObject.YMin) / 2) * zoom - (vScrollBar.Visible ? vScrollBar.Maximum / 2 - Vvalue : 0);

            foreach (Segment seg in actionObject.segments)
            {
                lp.Color = seg.color;
                // A segment whose RGB matches the background (alpha is ignored) is drawn in
                // ForegroundColor instead, so it stays visible.
                if (seg.color.R == BackGroundColor.R &&
                    seg.color.B == BackGroundColor.B &&
                    seg.color.G == BackGroundColor.G)
                    lp.Color = ForegroundColor;
                lp.Width = seg.lineWidth;
                // Filled segments become one GraphicsPath. A line whose start exactly equals the
                // previous end after mapping extends the current figure, and any other line starts
                // a new one. Example: lines A-B, B-C, D-E give points A, B, C, D, E typed Start,
                // Line, Line, Start, Line.
                if (seg.IsFill)
                {
                    PointF pt0, pt1, pt2;
                    pt0 = new PointF();
                    List<PointF> points = new List<PointF>();
                    List<byte> ptType = new List<byte>();
                    bool firstTime = true;
                    foreach (GLLine line in seg.lines)
                    {
                        pt1 = new PointF((line.p1.X) * zoom - center.X,
                                         (actionObject.YMax - (line.p1.Y - actionObject.YMin)) * zoom - center.Y);
                        pt2 = new PointF((line.p2.X) * zoom - center.X,
                                         (actionObject.YMax - (line.p2.Y - actionObject.YMin)) * zoom - center.Y);
                        if (firstTime)
                        {
                            points.Add(pt1);
                            ptType.Add((byte)PathPointType.Start);
                            points.Add(pt2);
                            ptType.Add((byte)PathPointType.Line);
                            firstTime = false;
                        }
                        else
                        {
                            if (pt0 == pt1)
                            {
                                points.Add(pt2);
                                ptType.Add((byte)PathPointType.Line);
                            }
                            else
                            {
                                points.Add(pt1);
                                ptType.Add((byte)PathPointType.Start);
                                points.Add(pt2);
                                ptType.Add((byte)PathPointType.Line);

                            }
                        }
                        pt0 = pt2;
                    }
                    // A segment with no lines gives no points and draws nothing.
                    if (points.Count() > 0)
                    {
                        GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath(points.ToArray(), ptType.ToArray());
                        g.FillPath(new SolidBrush(lp.Color), gp);
                    }
                }
                else
                {
                    // Outline segments draw each line on its own, with the segment's colour and
                    // width.
                    foreach (GLLine line in seg.lines)
                    {

                        g.DrawLine(lp, (line.p1.X) * zoom - center.X,
                                       (actionObject.YMax - (line.p1.Y - actionObject.YMin)) * zoom - center.Y,
                                       (line.p2.X) * zoom - center.X,
                                       (actionObject.YMax - (line.p2.Y - actionObject.YMin)) * zoom - center.Y);
                    }
                }
            }
        }

        #region delegate methods
        /// <summary>
        /// Targets of the delegates above; each sets one property and is run on the control's
        /// thread through Invoke.
        /// </summary>
        public static void ChangeCtrlVisible(Control ctrl, bool visible)
        {
            ctrl.Visible = visible;
        }
        public static void ChangeCtrlLocation(Control ctrl, Point pt)
        {
            ctrl.Location = pt;
        }

        public static void ChangeCtrlWidth(Control ctrl, int val)
        {
            ctrl.Width = val;
        }
        public static void ChangeCtrlHeight(Control ctrl, int val)
        {
            ctrl.Height = val;
        }
        public static void ChangeCtrlLargeChange(ScrollBar ctrl, int val)
        {
            ctrl.LargeChange = val;
        }
        public static void ChangeCtrlSmallChange(ScrollBar ctrl, int val)
        {
            ctrl.SmallChange = val;
        }
        public static void ChangeCtrlMaximum(ScrollBar ctrl, int val)
        {
            ctrl.Maximum = val;
        }
        #endregion

        #region ScrollBar Region

        /// <summary>
        /// Starts from the full control size and shows the horizontal bar if the canvas is wider
        /// than the control, shrinking the view height by the bar's height. The vertical test uses
        /// that reduced height and, if the bar is needed, shrinks the view width. Example: a 622 by
        /// 435 control with a 700 by 400 canvas shows the horizontal bar, giving a 622 by 418 view
        /// in which the 400-high canvas needs no vertical bar.
        /// </summary>
        private void displayScrollbar()
        {
            // display scroll bar only if it is necessary.
            ChangeCtrlVisibleDelegate myCTVD = new ChangeCtrlVisibleDelegate(ChangeCtrlVisible);
            ChangeCtrlLocationDelegate myCLD = new ChangeCtrlLocationDelegate(ChangeCtrlLocation);
            ChangeCtrlWidthDelegate myCTWD = new ChangeCtrlWidthDelegate(ChangeCtrlWidth);
            ChangeCtrlHeightDelegate myCTHD = new ChangeCtrlHeightDelegate(ChangeCtrlHeight);

            viewRectWidth = this.Width;
            viewRectHeight = this.Height;
            // With nothing loaded, both bars are hidden and the view keeps the full control size.
            if (actionObject == null)
            {
                hScrollBar.Invoke(myCTVD, hScrollBar, false);
                vScrollBar.Invoke(myCTVD, vScrollBar, false);
                return;
            }
            if (actionObject != null)
                canvasSize = new SizeF(actionObject.XMax * zoom - actionObject.XMin * zoom, actionObject.YMax * zoom - actionObject.YMin * zoom);
            if (viewRectWidth > canvasSize.Width)
            {
                hScrollBar.Invoke(myCTVD, hScrollBar, false);
                viewRectHeight = this.Height;
            }
            else
            {
                hScrollBar.Invoke(myCTVD, hScrollBar, true);
                viewRectHeight = this.Height - hScrollBar.Height;
            }
            if (viewRectHeight > canvasSize.Height)
            {
                vScrollBar.Invoke(myCTVD, vScrollBar, false);
                viewRectWidth = this.Width;
            }
            else
            {
                vScrollBar.Invoke(myCTVD, vScrollBar, true);
                viewRectWidth = this.Width - vScrollBar.Width;
            }
            // Bars are pinned to the bottom and right edges and sized to the view, so each stops
            // short of the other when both show.
            hScrollBar.Invoke(myCLD, hScrollBar, new Point(0, this.Height - hScrollBar.Height));
            hScrollBar.Invoke(myCTWD, hScrollBar, viewRectWidth);
            vScrollBar.Invoke(myCLD, vScrollBar, new Point((this.Width - vScrollBar.Width), 0));
            vScrollBar.Invoke(myCTHD, vScrollBar, viewRectHeight);
        }

        /// <summary>
        /// Each range is the canvas overflow beyond the view, plus the other bar's thickness when
        /// that bar shows; LargeChange and SmallChange are a tenth and a twentieth of it. Example:
        /// a 700-wide canvas in a 622-wide view with no vertical bar gives Maximum 78, LargeChange
        /// 7 and SmallChange 3. With no overflow, the earlier Maximum is kept.
        /// </summary>
        private void setScrollbarValues()
        {
            ChangeCtrlLargeChangeDelegate myCLCD = new ChangeCtrlLargeChangeDelegate(ChangeCtrlLargeChange);
            ChangeCtrlSmallChangeDelegate myCSCD = new ChangeCtrlSmallChangeDelegate(ChangeCtrlSmallChange);
            ChangeCtrlMaximumDelegate myCMD = new ChangeCtrlMaximumDelegate(ChangeCtrlMaximum);

            vScrollBar.Minimum = 0;
            hScrollBar.Minimum = 0;
            if (actionObject == null) return;
            if (canvasSize.Width - viewRectWidth > 0)
            {
                hScrollBar.Invoke(myCMD, hScrollBar, (int)(canvasSize.Width) - viewRectWidth);
            }
            if (vScrollBar.Visible)
            {
                hScrollBar.Invoke(myCMD, hScrollBar, (hScrollBar.Maximum + vScrollBar.Width));
            }
            hScrollBar.Invoke(myCLCD, hScrollBar, hScrollBar.Maximum / 10);
            hScrollBar.Invoke(myCSCD, hScrollBar, hScrollBar.Maximum / 20);

            if (canvasSize.Height - viewRectHeight > 0)
            {
                vScrollBar.Invoke(myCMD, vScrollBar, (int)(canvasSize.Height) - viewRectHeight);
            }
            if (hScrollBar.Visible)
            {
                vScrollBar.Invoke(myCMD, vScrollBar, (vScrollBar.Maximum + hScrollBar.Height));
            }
            vScrollBar.Invoke(myCLCD, vScrollBar, vScrollBar.Maximum / 10);
            vScrollBar.Invoke(myCSCD, vScrollBar, vScrollBar.Maximum / 20);
        }
        /// <summary>
        /// User scrolling repaints at once rather than waiting for the timer.
        /// </summary>
        private void vScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            Invalidate();
        }

        private void hScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            Invalidate();
        }
        private void DxfViewer_MouseDown(object sender, MouseEventArgs e)
        {
            ptDown.X = e.X;
            ptDown.Y = e.Y;
            ptPrevMove = ptDown;
        }

        /// <summary>
        /// A left drag moves each visible bar's value against the mouse motion, so the drawing
        /// follows the pointer: dragging 10 pixels right lowers the horizontal value by 10. A step
        /// that would leave the range 0 to Maximum is skipped, though the previous point still
        /// advances.
        /// </summary>
        private void DxfViewer_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                float xdiff = e.X - ptPrevMove.X;
                float ydiff = e.Y - ptPrevMove.Y;
                if (hScrollBar.Visible)
                {
                    float d = hScrollBar.Value - xdiff;
                    if ((d >= 0) && (d <= hScrollBar.Maximum))
                        hScrollBar.Value = (int)d;
                }
                if (vScrollBar.Visible)
                {
                    float d = vScrollBar.Value - ydiff;
                    if ((d >= 0) && (d <= vScrollBar.Maximum))
                        vScrollBar.Value = (int)d;
                }
                ptPrevMove.X = e.X;
                ptPrevMove.Y = e.Y;
            }
        }

        private void DxfViewer_MouseUp(object sender, MouseEventArgs e)
        {
            
        }

        #endregion
        
        /// <summary>
        /// Disposes the timers held in components when called from Dispose(), and disposes the
        /// loaded object on either path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            if (actionObject != null)
                actionObject.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The scrollbar positions and sizes here are only starting values that displayScrollbar
        /// overwrites, and the timers keep their default interval.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.timerRequest = new System.Windows.Forms.Timer(this.components);
            this.vScrollBar = new System.Windows.Forms.VScrollBar();
            this.hScrollBar = new System.Windows.Forms.HScrollBar();
            this.SuspendLayout();
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            // 
            // timer
            // 
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // timerRequest
            // 
            this.timerRequest.Tick += new System.EventHandler(this.timerRequest_Tick);
            // 
            // vScrollBar
            // 
            this.vScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vScrollBar.Location = new System.Drawing.Point(605, 0);
            this.vScrollBar.Name = "vScrollBar";
            this.vScrollBar.Size = new System.Drawing.Size(17, 418);
            this.vScrollBar.TabIndex = 4;
            this.vScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar_Scroll);
            // 
            // hScrollBar
            // 
            this.hScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.hScrollBar.Location = new System.Drawing.Point(0, 418);
            this.hScrollBar.Name = "hScrollBar";
            this.hScrollBar.Size = new System.Drawing.Size(605, 17);
            this.hScrollBar.TabIndex = 5;
            this.hScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar_Scroll);
            // 
            // DxfViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.Controls.Add(this.hScrollBar);
            this.Controls.Add(this.vScrollBar);
            this.Name = "DxfViewer";
            this.Size = new System.Drawing.Size(622, 435);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.DxfViewer_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DxfViewer_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.DxfViewer_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.DxfViewer_MouseUp);
            this.ResumeLayout(false);

        }
    }
}
