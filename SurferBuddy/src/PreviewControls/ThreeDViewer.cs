/*
 * Previews a loaded drawing, model, toolpath or point cloud in an OpenGL view above a wire-frame
 * print bed, with mouse rotate, pan, zoom and object drag. Loading is deferred: LoadFile only
 * records the path and raises RequestLoadFile, timerRequest starts the background worker when it
 * is idle, and ProcessLoadFile swaps in the new ActionObject on success. The handlers do not
 * paint; they set RequestRedraw, and timer_Tick turns that into one Invalidate. The Paint handler
 * then sets projection, camera, lights and model rotation, and draws the object followed by the
 * bed. The mouse handlers share the camera fields with Paint, and drag amounts are measured from
 * snapshots taken in GlControl_MouseDown.
 */
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using SurferBuddy.ActionObjects;
using SurferBuddy.Controls;
using SurferBuddy.Interfaces;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SurferBuddy.PreviewControls
{
    /// <summary>
    /// Implements IPreview through Preview. The print-area statics below drive the bed geometry,
    /// the camera distance, the clipping planes and STL loading.
    /// </summary>
    public class ThreeDViewer : UserControl, IPreview
    {
        /// <summary>
        /// Print volume size in scene units, static so every viewer instance shares it. X is width,
        /// Y is depth and Z is height in the drawing code. A change shows on the next paint, but
        /// the camera distance is only recomputed in the constructor and the preset view handlers.
        /// </summary>
        public static float PrintAreaDepth = 320;
        public static float PrintAreaWidth = 400;
        public static float PrintAreaHeight = 220;

        /// <summary>
        /// Polled by timer_Tick, which invalidates the GL control once and clears the flag, so many
        /// requests between ticks cost a single repaint.
        /// </summary>
        public bool RequestRedraw = false;

        /// <summary>
        /// Camera eye (userPosition) and look-at point (viewCenter) fed to Matrix4.LookAt in Paint.
        /// Panning moves both by the same X and Z, so the view direction stays along +Y.
        /// </summary>
        public Vector3 viewCenter;
        public Vector3 userPosition;
        /// <summary>
        /// Model tilt about X in degrees, applied after the camera transform; it is 20 at startup
        /// and in Ortho view.
        /// </summary>
        public float rotX;

        public string SOURCEFILEPATH { get => SourceFilePath; set => SourceFilePath = value; }

        public string SourceFilePath = "";

        /// <summary>
        /// Multiplies the 30° vertical field of view in SetupViewport, so smaller values zoom in.
        /// The wheel keeps it in 0.0025–2.90 and the scale drag keeps it in 0.01–5.90.
        /// </summary>
        public float zoom = 1;
        /// <summary>
        /// Spin about the vertical Z axis in degrees; the preset views use 180, 90 or 0.
        /// </summary>
        public float rotZ = 180;
        public ACTION_MODE ActionMode = ACTION_MODE.ROTATION;


        /// <summary>
        /// Rotation snapshots are taken on left-button down, so a drag sets angles relative to them
        /// rather than accumulating. The speeds are the normalized drag amounts used by MouseMove.
        /// </summary>
        float startRotZ, startRotX, speedX = 0, speedY = 0;
        public Vector3 startViewCenter, startUserPosition;
        /// <summary>
        /// xDown/yDown hold the press point; lastX/lastY hold the previous move point and are
        /// updated after every handled move.
        /// </summary>
        public float lastX, lastY, xDown, yDown;



        /// <summary>
        /// The loaded object that Paint draws. It is null until the first successful
        /// ProcessLoadFile and is replaced only by a later successful one, so Paint and the toolbar
        /// handlers check it first.
        /// </summary>
        public ActionObject actionObject;

        public string SourcePartNumber = "";
        /// <summary>
        /// Set by LoadFile and cleared by timerRequest_Tick when it starts the worker.
        /// </summary>
        public bool RequestLoadFile = false;

        /// <summary>
        /// Material colour for the origin disc, the frame and the ordinary grid lines.
        /// </summary>
        public System.Drawing.Color BedGridColor { get; set; }
        = System.Drawing.Color.DarkGray;
       

      
        public bool ShowPrintBed { get; set; } = true;

      
        /// <summary>
        /// Distance between grid lines in scene units, used in both directions.
        /// </summary>
        public float PrintBedGridSpace { get; set; } = 10;

        /// <summary>
        /// Passed to the object's draw call on each paint; the border button toggles its
        /// BorderView.
        /// </summary>
        public RenderSettings renderSettings = new RenderSettings();

        private System.ComponentModel.IContainer components = null;
        private OpenTK.GLControl glControl;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton toolStripButtonRotation;
        private System.Windows.Forms.ToolStripButton toolStripButtonMove;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemOrtho;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemTop;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemFront;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemBack;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSide;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemBottom;
        private System.Windows.Forms.ToolStripButton toolStripButtonBorder;
        private System.Windows.Forms.ToolStripButton toolStripButtonCenter;
        private System.ComponentModel.BackgroundWorker backgroundWorker;
        private System.Windows.Forms.Timer timerRequest;
        private SurferBuddy.Controls.WaitControl waitControl;

        /// <summary>
        /// Mouse and paint handlers are attached here rather than in InitializeComponent. The wait
        /// indicator starts hidden until a load is running.
        /// </summary>
        public ThreeDViewer()
        {
            InitializeComponent();
            this.glControl.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.GlControl_MouseWheel);
            this.glControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GlControl_MouseDown);
            this.glControl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.GlControl_MouseMove);
            this.glControl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.GlControl_MouseUp);
            this.glControl.Paint += new System.Windows.Forms.PaintEventHandler(this.GlControl_Paint);
            this.waitControl.Hide();

            viewCenter.X = 0;
            viewCenter.Y = 0;
            viewCenter.Z = 0;
            rotX = 20;
            userPosition.X = 0 * PrintAreaWidth;
            // The camera sits on −Y at 1.6 times the print-area diagonal, level with the origin
            // and looking at it. Paint moves the bed centre to that origin.
            userPosition.Y = -1.6f * (float)Math.Sqrt(PrintAreaDepth * PrintAreaDepth + PrintAreaWidth * PrintAreaWidth + PrintAreaHeight * PrintAreaHeight);
            userPosition.Z = 0 * PrintAreaHeight;

            // Both timers run at their default interval. Without them, neither redraw requests nor
            // load requests are ever serviced.
            timer.Start();
            timerRequest.Start();
        }
        protected override void Dispose(bool disposing)
        {
            // The loaded object is disposed whatever the disposing flag, before the components
            // container.
            actionObject?.Dispose();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Mono leaves the drop-down menu's own window when the toolbar goes.
            if (disposing) toolStripDropDownButton1.DropDown.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Called on each paint to set three lights. Light0 adds only ambient and specular; Light1
        /// and Light2 are dim directional lights (w = 0). Light positions are transformed by the
        /// modelview current at the call. Paint calls this after LookAt but before the model
        /// rotations, so the lights stay fixed relative to the camera while the bed turns.
        /// </summary>
        public void EnableGLLighting()
        {

            GL.Light(LightName.Light0, LightParameter.Ambient, new float[] { 0.2f, 0.2f, 0.2f, 1.0f });
            GL.Light(LightName.Light0, LightParameter.Diffuse, new float[] { 0f, 0f, 0f, 1.0f });
            GL.Light(LightName.Light0, LightParameter.Specular, new float[] { 0.2f, 0.25f, 0.25f, 1.0f });
            GL.Enable(EnableCap.Light0);
            GL.Light(LightName.Light1, LightParameter.Ambient, new float[] { 0.0f, 0.0f, 0.0f, 1.0f });
            GL.Light(LightName.Light1, LightParameter.Diffuse, new float[] { 0.1f, 0.1f, 0.1f, 1.0f });
            GL.Light(LightName.Light1, LightParameter.Specular, new float[] { 0.0f, 0.0f, 0.0f, 1.0f });
            // w = 0 makes the light directional, arriving from direction (−1, −1, 2) whatever the
            // distance.
            GL.Light(LightName.Light1, LightParameter.Position, new Vector4(-1f, -1, 2, 0f));
            GL.Enable(EnableCap.Light1);
            GL.Light(LightName.Light2, LightParameter.Ambient, new float[] { 0f, 0f, 0, 1f });
            GL.Light(LightName.Light2, LightParameter.Diffuse, new float[] { 0.1f, 0.1f, 0.1f, 1f });
            GL.Light(LightName.Light2, LightParameter.Specular, new float[] { 0.1f, 0.1f, 0.1f, 1f });
            GL.Light(LightName.Light2, LightParameter.Position, new Vector4(1f, 2, 3, 0f));
            GL.Enable(EnableCap.Light2);
            // Lights 3 and 4 are switched off explicitly, so only the three configured here
            // contribute.
            GL.Disable(EnableCap.Light3);
            GL.Disable(EnableCap.Light4);
            GL.Enable(EnableCap.Lighting);
        }

        /// <summary>
        /// Each paint rebuilds all GL state from the fields: clear, projection, camera, lights,
        /// then the model rotations and the centring translate. The object is drawn before the bed,
        /// both under that same modelview.
        /// </summary>
        private void GlControl_Paint(object sender, PaintEventArgs e)
        {
            glControl.MakeCurrent();
            GL.ClearColor(System.Drawing.Color.Black);
            GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);
            GL.Enable(EnableCap.DepthTest);
            // Sets the projection matrix and leaves the matrix mode on Projection, so the next
            // lines switch back to Modelview before loading the camera.
            SetupViewport();


            // The up vector is +Z, so Z is vertical on screen when rotX is 0.
            Matrix4 m1 = Matrix4.LookAt(userPosition.X, userPosition.Y, userPosition.Z, viewCenter.X, viewCenter.Y, viewCenter.Z, 0, 0, 1);
            GL.MatrixMode(MatrixMode.Modelview);
            GL.LoadMatrix(ref m1);

            GL.ShadeModel(ShadingModel.Smooth);
            EnableGLLighting();
            GL.Enable(EnableCap.CullFace);
            GL.Enable(EnableCap.Blend);
            GL.LineWidth(2.0f);
            GL.Hint(HintTarget.LineSmoothHint, HintMode.Nicest);
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
            // The last GL transform given applies first to vertices. Each vertex is translated,
            // then spun by rotZ about Z, then tilted by rotX about X, so both rotations pivot on
            // the bed centre.
            GL.Rotate(rotX, 1, 0, 0);
            GL.Rotate(rotZ, 0, 0, 1);

            // Moves the bed centre, (200, 160, 110) with the default sizes, to the origin the
            // camera looks at.
            GL.Translate(-PrintAreaWidth * 0.5f, -PrintAreaDepth * 0.5f, -0.5f * PrintAreaHeight);
            Matrix4 m;
            GL.GetFloat(GetPName.ModelviewMatrix, out m);

            GL.Material(MaterialFace.Front, MaterialParameter.Specular, new Color4(255, 255, 255, 255));
            GL.Enable(EnableCap.LineSmooth);

            // Drawn only once a file has loaded; the bed follows in the same frame.
            if (actionObject != null)
            {
                actionObject.Add3DVectorsToGL(renderSettings);
            }
            GLDrawPrintBed();

            glControl.SwapBuffers();

        }
        /// <summary>
        /// Draws the print bed in the current modelview, in bed coordinates from (0,0,0) to (width,
        /// depth, height). When ShowPrintBed is false nothing is drawn, though the empty Begin/End
        /// pairs still run.
        /// </summary>
        public void GLDrawPrintBed()
        {
            // Each disc has 16 segments and a radius of 2.5 units; each segment is a triangle from
            // the centre to two rim points one step apart.
            double deltaAngle = 2 * Math.PI / 16;
            double PrintBedRadius = 2.5;

            float PrintBedDepth = PrintAreaDepth;
            float PrintBedWidth = PrintAreaWidth;
            float PrintBedHeight = PrintAreaHeight;
            int i;

            // Face culling is off so the flat discs show from both sides.
            GL.Disable(EnableCap.CullFace);
            GL.Begin(PrimitiveType.Triangles);
            GL.Normal3(0, 0, 0.2f);
            {

                // Replaced by the red below whenever the bed is shown.
                SetGLColor(Color.Cyan);
                if (ShowPrintBed == true)
                {
                    SetGLColor(Color.Red);
                    // Red disc in the XZ plane on the back edge (y = depth), 20 units in from the
                    // right edge and 8 below the bed, e.g. centred at (380, 320, −8) with the
                    // defaults.
                    for (i = 0; i < 16; i++)
                    {
                        GL.Vertex3(PrintBedWidth - 20, PrintBedDepth, -8);
                        GL.Vertex3(PrintBedRadius * Math.Sin(i * deltaAngle) + PrintBedWidth - 20, PrintBedDepth, PrintBedRadius * Math.Cos(i * deltaAngle) - 8);
                        GL.Vertex3(PrintBedRadius * Math.Sin((i + 1) * deltaAngle) + PrintBedWidth - 20, PrintBedDepth, PrintBedRadius * Math.Cos((i + 1) * deltaAngle) - 8);

                    }
                    SetGLColor(BedGridColor);
                    // Second disc, in the bed plane at the origin corner, in the grid colour. That
                    // colour stays current for the frame lines that follow.
                    for (i = 0; i < 16; i++)
                    {
                        GL.Vertex3(0, 0, 0);
                        GL.Vertex3(PrintBedRadius * Math.Sin(i * deltaAngle), PrintBedRadius * Math.Cos(i * deltaAngle), 0);
                        GL.Vertex3(PrintBedRadius * Math.Sin((i + 1) * deltaAngle), PrintBedRadius * Math.Cos((i + 1) * deltaAngle), 0);

                    }

                }
            }
            GL.End();

          

            // Lines take the material last set, which is the grid colour, since SetGLColor runs
            // inside the triangle block above.
            GL.LineWidth(1);
            GL.Begin(PrimitiveType.Lines);
            if (ShowPrintBed == true)
            {
                // Four vertical corner posts. The two at the back (y = depth) start 15 below the
                // bed, level with the back crossbar drawn further down.
                GL.Vertex3(0, 0, 0);
                GL.Vertex3(0, 0, PrintBedHeight);
                GL.Vertex3(0, PrintBedDepth, -15);
                GL.Vertex3(0, PrintBedDepth, PrintBedHeight);

                GL.Vertex3(PrintBedWidth, 0, 0);
                GL.Vertex3(PrintBedWidth, 0, PrintBedHeight);
                GL.Vertex3(PrintBedWidth, PrintBedDepth, -15);
                GL.Vertex3(PrintBedWidth, PrintBedDepth, PrintBedHeight);


                // Rectangle closing the top of the print volume at full height.
                GL.Vertex3(0, 0, PrintBedHeight);
                GL.Vertex3(0, PrintBedDepth, PrintBedHeight);

                GL.Vertex3(0, PrintBedDepth, PrintBedHeight);
                GL.Vertex3(PrintBedWidth, PrintBedDepth, PrintBedHeight);

                GL.Vertex3(PrintBedWidth, PrintBedDepth, PrintBedHeight);
                GL.Vertex3(PrintBedWidth, 0f, PrintBedHeight);

                GL.Vertex3(PrintBedWidth, 0f, PrintBedHeight);
                GL.Vertex3(0f, 0f, PrintBedHeight);


                // Back crossbar, 15 units below the bed plane.
                GL.Vertex3(0, PrintBedDepth, -15);
                GL.Vertex3(PrintBedWidth, PrintBedDepth, -15);
             

                float gridSpacing = PrintBedGridSpace;
                float gridDepthSpacing = gridSpacing;
                float value;
                float valueDepth;
                // Loop bound for the X lines only; the loop normally ends earlier, at the break
                // once a line reaches the bed width.
                float EndYOffsetValue = PrintBedDepth - 20;
                // Index of the grid line nearest the middle. 400 / (2 × 10) gives 20, a line at x
                // = 200; for depth, 320 / 20 gives 16, a line at y = 160. Integer truncation picks
                // the line at or below the centre when the spacing does not divide evenly.
                int centerGridLineX = (int)((PrintBedWidth) / (gridSpacing + gridSpacing));
                int centerGridLineY = (int)((PrintBedDepth) / (gridDepthSpacing + gridDepthSpacing));

                // draw the deep x lines first.
                for (i = 0; i < EndYOffsetValue; i++)
                {
                  
                    // Positions run 0, spacing, 2 × spacing and so on, and the last one is clamped
                    // onto the edge. With width 400 and spacing 15, i = 27 gives 405, which is
                    // clamped to 400, so the final line lies on the border and the break ends the
                    // loop.
                    value = (float)(i) * gridSpacing;
                    if (value >= PrintBedWidth)
                    {
                        value = PrintBedWidth;
                    }
                    // The centre line is drawn three times, 0.1 apart, to look thicker; then the
                    // grid colour is restored for the remaining lines.
                    if (i == centerGridLineX)
                    {
                        System.Drawing.Color CenterMark = System.Drawing.Color.FromArgb(90, 224, 255);
                        SetGLColor(CenterMark);
                        GL.Vertex3(value, 0, 0);
                        GL.Vertex3(value, PrintBedDepth, 0);
                        GL.Vertex3(value + 0.1f, 0, 0);
                        GL.Vertex3(value + 0.1f, PrintBedDepth, 0);
                        GL.Vertex3(value - 0.1f, 0, 0);
                        GL.Vertex3(value - 0.1f, PrintBedDepth, 0);
                        SetGLColor(BedGridColor);
                    }
                    else
                    {
                        // reg grid lines.
                        GL.Vertex3(value, 0, 0);
                        GL.Vertex3(value, PrintBedDepth, 0);
                    }
                    // The exact float compare holds because value either equals the width exactly
                    // or was just assigned it.
                    if (value == PrintBedWidth) break;
                }
              
                // draw the deep y lines 2nd so they are on top of the x lines.
                for (i = 0; i < PrintBedDepth; i++)
                {
                    // Same scheme for lines running along X at each depth step, with the centre
                    // line in yellow. The clamp here is strict (>), but with spacing 10 the
                    // equality break still ends the loop at 320.
                    valueDepth = (float)(i) * gridDepthSpacing;
                    if (valueDepth > PrintBedDepth)
                    {
                        valueDepth = PrintBedDepth;
                    }
                    if (i == centerGridLineY)
                    {
                        System.Drawing.Color CenterMark = System.Drawing.Color.Yellow;
                        SetGLColor(CenterMark);
                        GL.Vertex3(0, valueDepth, 0);
                        GL.Vertex3(PrintBedWidth, valueDepth, 0);
                        GL.Vertex3(0, valueDepth + 0.1f, 0);
                        GL.Vertex3(PrintBedWidth, valueDepth + 0.1f, 0);
                        GL.Vertex3(0, valueDepth - 0.1f, 0);
                        GL.Vertex3(PrintBedWidth, valueDepth - 0.1f, 0);
                        SetGLColor(BedGridColor);
                    }
                    else
                    {
                        // reg grid lines.
                        GL.Vertex3(0, valueDepth, 0);
                        GL.Vertex3(PrintBedWidth, valueDepth, 0);

                    }
                    if (valueDepth == PrintBedDepth) break;

                }
            }
            GL.End();

        }

        /// <summary>
        /// Left-drag mode; the Rotation and Move buttons are kept as a manual radio pair.
        /// </summary>
        private void toolStripButtonRotation_Click(object sender, EventArgs e)
        {
            ActionMode = ACTION_MODE.ROTATION;
            toolStripButtonRotation.Checked = true;
            toolStripButtonMove.Checked = false;
        }

        private void toolStripButtonMove_Click(object sender, EventArgs e)
        {
            ActionMode = ACTION_MODE.MOVE;
            toolStripButtonRotation.Checked = false;
            toolStripButtonMove.Checked = true;
        }

        private void toolStripButtonScale_Click(object sender, EventArgs e)
        {
            ActionMode = ACTION_MODE.SCALE;
            toolStripButtonRotation.Checked = false;
            toolStripButtonMove.Checked = false;
        }

        /// <summary>
        /// Each preset view handler resets zoom, eye and look-at point to the startup values and
        /// differs only in rotX/rotZ: Ortho 20/180, Top 90/180, Front 0/180, Back 0/0, Side 0/90,
        /// Bottom −90/180.
        /// </summary>
        private void toolStripMenuItemOrtho_Click(object sender, EventArgs e)
        {
            rotX = 20;
            rotZ = 180;
           

            zoom = 1;
            userPosition.X = 0 * PrintAreaWidth;
            userPosition.Y = -1.6f * (float)Math.Sqrt(PrintAreaDepth * PrintAreaDepth + PrintAreaWidth * PrintAreaWidth + PrintAreaHeight * PrintAreaHeight);
            userPosition.Z = 0 * PrintAreaHeight;
            viewCenter.X = 0 * PrintAreaWidth;
            viewCenter.Y = (PrintAreaDepth * 0);
            viewCenter.Z = 0 * PrintAreaHeight;
            RequestRedraw = true;
        }

        private void toolStripMenuItemTop_Click(object sender, EventArgs e)
        {
            rotX = 90;
            rotZ = 180;
            

            zoom = 1;
            userPosition.X = 0 * PrintAreaWidth;
            userPosition.Y = -1.6f * (float)Math.Sqrt(PrintAreaDepth * PrintAreaDepth + PrintAreaWidth * PrintAreaWidth + PrintAreaHeight * PrintAreaHeight);
            userPosition.Z = 0 * PrintAreaHeight;
            viewCenter.X = 0 * PrintAreaWidth;
            viewCenter.Y = (PrintAreaDepth * 0);
            viewCenter.Z = 0 * PrintAreaHeight;
            RequestRedraw = true;
        }

        private void toolStripMenuItemFront_Click(object sender, EventArgs e)
        {
            rotX = 0;
            rotZ = 180;

            zoom = 1;
            userPosition.X = 0 * PrintAreaWidth;
            userPosition.Y = -1.6f * (float)Math.Sqrt(PrintAreaDepth * PrintAreaDepth + PrintAreaWidth * PrintAreaWidth + PrintAreaHeight * PrintAreaHeight);
            userPosition.Z = 0 * PrintAreaHeight;
            viewCenter.X = 0 * PrintAreaWidth;
            viewCenter.Y = (PrintAreaDepth * 0);
            viewCenter.Z = 0 * PrintAreaHeight;
            RequestRedraw = true;
        }

        private void toolStripMenuItemBack_Click(object sender, EventArgs e)
        {
            rotX = 0;
            rotZ = 0;
            

            zoom = 1;
            userPosition.X = 0 * PrintAreaWidth;
            userPosition.Y = -1.6f * (float)Math.Sqrt(PrintAreaDepth * PrintAreaDepth + PrintAreaWidth * PrintAreaWidth + PrintAreaHeight * PrintAreaHeight);
            userPosition.Z = 0 * PrintAreaHeight;
            viewCenter.X = 0 * PrintAreaWidth;
            viewCenter.Y = (PrintAreaDepth * 0);
            viewCenter.Z = 0 * PrintAreaHeight;
            RequestRedraw = true;
        }

        private void toolStripMenuItemSide_Click(object sender, EventArgs e)
        {
            rotX = 0;
            rotZ = 90;

            zoom = 1;
            userPosition.X = 0 * PrintAreaWidth;
            userPosition.Y = -1.6f * (float)Math.Sqrt(PrintAreaDepth * PrintAreaDepth + PrintAreaWidth * PrintAreaWidth + PrintAreaHeight * PrintAreaHeight);
            userPosition.Z = 0 * PrintAreaHeight;
            viewCenter.X = 0 * PrintAreaWidth;
            viewCenter.Y = (PrintAreaDepth * 0);
            viewCenter.Z = 0 * PrintAreaHeight;
            RequestRedraw = true;
        }

        private void toolStripMenuItemBottom_Click(object sender, EventArgs e)
        {
            rotX = -90;
            rotZ = 180;

            zoom = 1;
            userPosition.X = 0 * PrintAreaWidth;
            userPosition.Y = -1.6f * (float)Math.Sqrt(PrintAreaDepth * PrintAreaDepth + PrintAreaWidth * PrintAreaWidth + PrintAreaHeight * PrintAreaHeight);
            userPosition.Z = 0 * PrintAreaHeight;
            viewCenter.X = 0 * PrintAreaWidth;
            viewCenter.Y = (PrintAreaDepth * 0);
            viewCenter.Z = 0 * PrintAreaHeight;
            RequestRedraw = true;

            zoom = 1;
            userPosition.X = 0 * PrintAreaWidth;
            userPosition.Y = -1.6f * (float)Math.Sqrt(PrintAreaDepth * PrintAreaDepth + PrintAreaWidth * PrintAreaWidth + PrintAreaHeight * PrintAreaHeight);
            userPosition.Z = 0 * PrintAreaHeight;
            viewCenter.X = 0 * PrintAreaWidth;
            viewCenter.Y = (PrintAreaDepth * 0);
            viewCenter.Z = 0 * PrintAreaHeight;
            RequestRedraw = true;
        }

        /// <summary>
        /// Flips the border rendering flag and keeps the button's checked state in step with it.
        /// </summary>
        private void toolStripButtonBorder_Click(object sender, EventArgs e)
        {

            if (renderSettings.BorderView==true)
            {
                toolStripButtonBorder.Checked = false;
                renderSettings.BorderView = false;
            }
            else
            {
                toolStripButtonBorder.Checked = true;
                renderSettings.BorderView = true;
            }
            RequestRedraw = true;
        }

        /// <summary>
        /// Asks the loaded object to centre its offsets on the print area; does nothing before a
        /// file has loaded.
        /// </summary>
        private void toolStripButtonCenter_Click(object sender, EventArgs e)
        {
            if (actionObject!=null)
            {
                actionObject.SetOffsetCenter(PrintAreaWidth, PrintAreaDepth);
                RequestRedraw = true;
            }
        }
        /// <summary>
        /// Colour components are bytes, so Color4's byte constructor scales them to 0–1. Front
        /// specular is set to white with shininess 1, giving every coloured surface a broad
        /// highlight.
        /// </summary>
        public void SetGLColor(Color DesiredColor)
        // Sets ambient and diffuse to the color and emission to 0
        {
            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Ambient, new Color4(DesiredColor.R, DesiredColor.G, DesiredColor.B, DesiredColor.A));
            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Diffuse, new Color4(DesiredColor.R, DesiredColor.G, DesiredColor.B, DesiredColor.A));
            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Emission, new Color4((byte)0, (byte)0, (byte)0, (byte)0));
            GL.Material(MaterialFace.Front, MaterialParameter.Specular, new float[] { 1.0f, 1.0f, 1.0f, 1.0f });
            GL.Material(MaterialFace.Front, MaterialParameter.Shininess, new float[] { 1.0f, 1.0f, 1.0f, 1.0f });
        }

        /// <summary>
        /// Builds the perspective projection for the current control size. The clip range follows
        /// the eye-to-centre distance, so panning, which moves eye and centre together, leaves it
        /// unchanged.
        /// </summary>
        private void SetupViewport()
        {
            GL.Viewport(0, 0, glControl.Width, glControl.Height);
            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadIdentity();

            float diffX = viewCenter.X - userPosition.X;
            float diffY = viewCenter.Y - userPosition.Y;
            float diffZ = viewCenter.Z - userPosition.Z;

            float distanceToCenter = (float)Math.Sqrt(diffX * diffX + diffY * diffY + diffZ * diffZ);
            float aspectRatio = (float)glControl.Width / glControl.Height;
            // zNear and zFar bracket the camera distance by two bed depths. Default: distance ≈
            // 892, so near ≈ 252 and far ≈ 1532. The floor of 10 keeps the near plane positive
            // when the camera is close.
            float zNear = Math.Max(10, distanceToCenter - 2 * PrintAreaDepth);
            float zFar = distanceToCenter + 2 * PrintAreaDepth;

            // The field of view is zoom × 30 degrees, converted to radians. With the handler
            // limits it stays between 0.075° and 177°.
            Matrix4 m = Matrix4.CreatePerspectiveFieldOfView((float)(zoom * 30 * Math.PI) / 180, aspectRatio, zNear, zFar);
            GL.LoadMatrix(ref m);
        }


        // File Processing
        private void backgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            ProcessLoadFile();
        }
        /// <summary>
        /// Only queues the load and always returns true; the outcome of the actual load is known
        /// only inside ProcessLoadFile.
        /// </summary>
        public bool LoadFile(string szfilename)
        {
            this.SourceFilePath = szfilename;
            RequestLoadFile = true;
            return true;
        }

        /// <summary>
        /// IPreview entry point; behaves the same as LoadFile.
        /// </summary>
        public void Preview(string path)
        {
            LoadFile(path);
        }
        /// <summary>
        /// Polls the load flag. A request made while the worker is busy stays set and starts on a
        /// later tick. Because ProcessLoadFile reads SourceFilePath when it runs, several requests
        /// during one load collapse into a single load of the latest path.
        /// </summary>
        private void timerRequest_Tick(object sender, EventArgs e)
        {
            if (RequestLoadFile == true)
            {
                if (backgroundWorker.IsBusy)
                {
                    return;
                }
                else
                {
                    RequestLoadFile = false;
                    backgroundWorker.RunWorkerAsync();
                    return;
                }
            }
            // The wait indicator is re-centred on each tick while the worker runs, so it follows
            // resizes.
            if (backgroundWorker.IsBusy)
            {
                waitControl.Location = new System.Drawing.Point((this.Width - waitControl.Width) / 2, (this.Height - waitControl.Height) / 2);
                waitControl.Show();
            }
            else
            {
                waitControl.Hide();
            }
        }



        private void ThreeDViewer_ControlRemoved(object sender, ControlEventArgs e)
        {

        }

        /// <summary>
        /// Runs on the worker thread. The type comes from the upper-cased extension; an unknown or
        /// empty extension, or a file its loader refuses, leaves actionObject as it was and returns false.
        /// </summary>
        public bool ProcessLoadFile()
        {
            // Path.GetExtension keeps the dot, so "part.stl" becomes ".STL" after upper-casing. A
            // path with no extension gives "" and falls to the default case.
            string extension = Path.GetExtension(SourceFilePath).ToUpper();
            bool isLoaded = false;
            // The cases below load into this local; the viewer's field takes the object only once
            // it is loaded, so a paint meanwhile never draws a half-read file.
            ActionObject actionObject = null;
            switch (extension)
            {
                default:
                    {

                    }
                    break;
                case ".DXF":
                    {

                        actionObject = new DxfActionObject();
                        isLoaded = actionObject.LoadFile(this.SourceFilePath);
                    }
                    break;
                case ".SVG":
                    {
                        actionObject = new SvgActionObject();
                        isLoaded = actionObject.LoadFile(this.SourceFilePath);
                    }
                    break;
                case ".STL":
                    {
                        actionObject = new StlActionObject();
                        // The STL loader is the only one given the print area size.
                        isLoaded = actionObject.LoadFile(this.SourceFilePath, PrintAreaWidth,PrintAreaDepth);
                    }
                    break;
                case ".GCODE":
                    {
                        actionObject = new GCodeActionObject();
                        isLoaded = actionObject.LoadFile(this.SourceFilePath);
                    }

                    break;
                case ".PCD":
                    {
                        actionObject = new PointCloudActionObject();
                        isLoaded = actionObject.LoadFile(this.SourceFilePath);
                    }
                    break;

            }
            if (isLoaded == true)
            {
                this.actionObject = actionObject;
            }
            // A redraw is requested even when loading fails, so the previous object stays on
            // screen.
            RequestRedraw = true;
            return isLoaded;
        }

        /// <summary>
        /// Clears the drag speeds; the start snapshots stay until the next press.
        /// </summary>
        private void GlControl_MouseUp(object sender, MouseEventArgs e)
        {
            speedY = speedX = 0;
        }

        /// <summary>
        /// Applies one drag step for the held button: left uses ActionMode, middle always pans and
        /// right always drags the object. Moves with no button held are ignored. lastX/lastY are
        /// updated at the end for the incremental modes.
        /// </summary>
        private void GlControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.None) return;
            // Integer division: for a 523×383 control, 383 / 3 gives a speed of 127, so a
            // 127-pixel drag counts as 1.
            float speed = System.Math.Min(glControl.Width, glControl.Height) / 3;
            // Computed from the previous point's offset from the press and clamped to [−1, 1].
            // Only the scale mode uses these values; the other modes recompute them.
            speedX = Math.Max(-1, Math.Min(1, (lastX - xDown) / speed));
            speedY = Math.Max(-1, Math.Min(1, (lastY - yDown) / speed));
            ACTION_MODE actionMode = ActionMode;
            if (e.Button == MouseButtons.Middle)
            {
                actionMode = ACTION_MODE.MOVE;
            }
            if (e.Button==MouseButtons.Right)
            {
                actionMode = ACTION_MODE.OBJECT;
            }
                switch (actionMode)
                {
                    case ACTION_MODE.MOVE:
                        // The pan offset is a fraction of the control size: dragging half the
                        // width at zoom 1 moves the eye 400 units along X.
                        speedX = (e.X - xDown) / glControl.Width;
                        speedY = (e.Y - yDown) / glControl.Height;
                        userPosition.X = startUserPosition.X - speedX * 800 * zoom;
                        userPosition.Z = startUserPosition.Z + speedY * 800 * zoom;
                        // The look-at point moves with the eye, so the view direction stays
                        // parallel; Y is untouched.
                        viewCenter.X = userPosition.X;
                        viewCenter.Z = userPosition.Z;
                    break;
                    case ACTION_MODE.ROTATION:
                        // Angles are set relative to the press snapshot: with a speed of 127,
                        // dragging 127 pixels right adds 50° to rotZ.
                        speedX = (e.X - xDown) / speed;
                        speedY = (e.Y - yDown) / speed;
                    
                        rotZ = startRotZ + speedX * 50;
                        rotX = startRotX + speedY * 50;
                        break;
                    case ACTION_MODE.SCALE:
                        // Multiplies zoom by 1 minus the clamped vertical offset, so an offset of
                        // 0.1 shrinks zoom by 10%. yDown then moves to the last point, so the next
                        // step measures only new movement.
                        zoom = zoom * (1 - speedY);
                        speedY = 0;
                        if (zoom < 0.01) zoom = 0.01f;
                        if (zoom > 5.90) zoom = 5.90f;
                        yDown = lastY;
                        break;
                case ACTION_MODE.OBJECT:
                    OpenTK.Vector3 eye_start_down,eye_vector_down;
                    // Casts rays from the previous and the current mouse position, intersects each
                    // with the z = 0 plane, and shifts the object by the XY difference, so offsets
                    // accumulate step by step. Nothing happens without a loaded object or when the
                    // matrices are singular.
                    if (actionObject!=null && calculate_eye_info(lastX, lastY, out eye_start_down, out eye_vector_down))
                    {
                       
                       
                        var intersection_down = IntersectPlaneXY(eye_start_down, eye_vector_down);
                        if (calculate_eye_info(e.X, e.Y, out OpenTK.Vector3 eye_start, out OpenTK.Vector3 eye_vector))
                        {
                            var intersection = IntersectPlaneXY(eye_start, eye_vector);
                            float diffX = intersection.X - intersection_down.X;
                            float diffY = intersection.Y - intersection_down.Y;
                            actionObject.ModifyXYZOffsetsIncrementally(diffX,diffY,0);

                        }
                    }
                    break;
                    
                default:
                        break;
                }
               
                // Every handled move requests a repaint.
                RequestRedraw = true;
                lastX = e.X;
                lastY = e.Y;

            
        }

        /// <summary>
        /// Returns the X and Y where the line through v1 and v2 crosses z = 0, with Z set to the
        /// mean of the two input Z values. Example: v1 (0,0,10) and v2 (2,4,−10) give dz = 20, x =
        /// 0 + 2 × 0.5 = 1, y = 0 + 4 × 0.5 = 2 and z = 0. If both points share a Z, the float
        /// division gives infinity or NaN.
        /// </summary>
        public Vector3 IntersectPlaneXY(Vector3 v1, Vector3 v2)
        {
            Vector3 output = new Vector3();
            var dz = v1.Z - v2.Z;
            var dx = v1.X - v2.X;
            var x = v1.X - dx * (v1.Z / dz);
            var dy = v1.Y - v2.Y;
            var y = v1.Y - dy * (v1.Z / dz);
            var z = (v1.Z + v2.Z) / 2;
            output.X = x;
            output.Y = y;
            output.Z = z;
            return output;

        }

        /// <summary>
        /// Unprojects a mouse position at depth 0 and depth 1 to get the near and far ends of the
        /// view ray. It uses the modelview, projection and viewport currently set in the GL
        /// context, which Paint sets. Unprojection needs the matrices' inverse, so it returns false
        /// with zero vectors when either matrix has a zero determinant.
        /// </summary>
        public bool calculate_eye_info(float mouseX, float mouseY, out Vector3 eye_start, out Vector3 eye_end)
        {

            int[] viewport = new int[4];
            OpenTK.Matrix4 modelview,projection;

            Vector3 es = new Vector3();
            Vector3 ee = new Vector3();
            GL.GetFloat(GetPName.ModelviewMatrix, out modelview);
            GL.GetFloat(GetPName.ProjectionMatrix, out projection);
            GL.GetInteger(GetPName.Viewport, viewport);

            // make sure there was no error matrix inversion
            if (modelview.Determinant == 0 | projection.Determinant == 0)
            {
                eye_start = OpenTK.Vector3.Zero;
                eye_end = OpenTK.Vector3.Zero;
                return false;
            }
           
            Glu.UnProject(new Vector3(mouseX, mouseY, 0), modelview, projection, viewport, ref es);
            Glu.UnProject(new Vector3(mouseX, mouseY, 1), modelview, projection, viewport, ref ee);
            eye_start = es;
            eye_end = ee;

            return true;

        }
        /// <summary>
        /// Records the press point and the camera snapshots for every button. The rotation snapshot
        /// is taken only for the left button, the only button that can rotate.
        /// </summary>
        private void GlControl_MouseDown(object sender, MouseEventArgs e)
        {
            
    if (e.Button==MouseButtons.Left)
            {
                startRotX = rotX;
                startRotZ = rotZ;
            }
          
            startViewCenter = viewCenter;
            startUserPosition = userPosition;
            // lastX starts at the press point, so the first move measures from it.
            lastX = xDown = e.X;
            lastY = yDown = e.Y;
        }

        /// <summary>
        /// Each wheel notch (Delta 120) multiplies zoom by 0.88, narrowing the field of view. A
        /// notch back multiplies by 1.12, so in and out steps do not cancel exactly (0.88 × 1.12 =
        /// 0.9856).
        /// </summary>
        private void GlControl_MouseWheel(object sender, MouseEventArgs e)
        {
            if (e.Delta != 0)
            {
                zoom = zoom * (1 - e.Delta / 1000f);
                
                if (zoom < 0.0025) zoom = 0.0025f;
                
                if (zoom > 2.90) zoom = 2.90f;
                RequestRedraw = true;
            }
        }

        /// <summary>
        /// Turns a pending redraw request into one Invalidate of the GL control and clears the
        /// flag.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            if (RequestRedraw == true)
            {
                glControl.Invalidate();
                RequestRedraw = false;
            }
        }

        /// <summary>
        /// Builds the toolbar, GL control, timers and background worker, and wires the toolbar,
        /// timer and worker handlers. The wait control is added first so it sits above the GL view.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.glControl = new OpenTK.GLControl();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonRotation = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonMove = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripMenuItemOrtho = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemTop = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemFront = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemBack = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSide = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemBottom = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButtonBorder = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonCenter = new System.Windows.Forms.ToolStripButton();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.timerRequest = new System.Windows.Forms.Timer(this.components);
            this.waitControl = new SurferBuddy.Controls.WaitControl();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // glControl
            // 
            this.glControl.BackColor = System.Drawing.Color.Black;
            this.glControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.glControl.Location = new System.Drawing.Point(0, 0);
            this.glControl.Name = "glControl";
            this.glControl.Size = new System.Drawing.Size(523, 383);
            this.glControl.TabIndex = 0;
            this.glControl.VSync = false;
            // 
            // timer
            // 
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonRotation,
            this.toolStripButtonMove,
            this.toolStripSeparator1,
            this.toolStripDropDownButton1,
            this.toolStripButtonBorder,
            this.toolStripButtonCenter});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(523, 39);
            this.toolStrip.TabIndex = 1;
            this.toolStrip.Text = "toolStrip1";
            // 
            // toolStripButtonRotation
            // 
            this.toolStripButtonRotation.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRotation.Image = global::SurferBuddy.Properties.Resources.rotate_32x32;
            this.toolStripButtonRotation.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonRotation.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRotation.Name = "toolStripButtonRotation";
            this.toolStripButtonRotation.Size = new System.Drawing.Size(36, 36);
            this.toolStripButtonRotation.Text = "Rotation";
            this.toolStripButtonRotation.Click += new System.EventHandler(this.toolStripButtonRotation_Click);
            // 
            // toolStripButtonMove
            // 
            this.toolStripButtonMove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonMove.Image = global::SurferBuddy.Properties.Resources.move_32x32;
            this.toolStripButtonMove.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonMove.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonMove.Name = "toolStripButtonMove";
            this.toolStripButtonMove.Size = new System.Drawing.Size(36, 36);
            this.toolStripButtonMove.Text = "Move";
            this.toolStripButtonMove.Click += new System.EventHandler(this.toolStripButtonMove_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemOrtho,
            this.toolStripMenuItemTop,
            this.toolStripMenuItemFront,
            this.toolStripMenuItemBack,
            this.toolStripMenuItemSide,
            this.toolStripMenuItemBottom});
            this.toolStripDropDownButton1.Image = global::SurferBuddy.Properties.Resources._3d_view;
            this.toolStripDropDownButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(45, 36);
            this.toolStripDropDownButton1.Text = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.ToolTipText = "3D View Mode";
            // 
            // toolStripMenuItemOrtho
            // 
            this.toolStripMenuItemOrtho.Image = global::SurferBuddy.Properties.Resources._3d_view;
            this.toolStripMenuItemOrtho.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemOrtho.Name = "toolStripMenuItemOrtho";
            this.toolStripMenuItemOrtho.Size = new System.Drawing.Size(158, 38);
            this.toolStripMenuItemOrtho.Text = "Ortho View";
            this.toolStripMenuItemOrtho.Click += new System.EventHandler(this.toolStripMenuItemOrtho_Click);
            // 
            // toolStripMenuItemTop
            // 
            this.toolStripMenuItemTop.Image = global::SurferBuddy.Properties.Resources._3d_top;
            this.toolStripMenuItemTop.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemTop.Name = "toolStripMenuItemTop";
            this.toolStripMenuItemTop.Size = new System.Drawing.Size(158, 38);
            this.toolStripMenuItemTop.Text = "Top View";
            this.toolStripMenuItemTop.Click += new System.EventHandler(this.toolStripMenuItemTop_Click);
            // 
            // toolStripMenuItemFront
            // 
            this.toolStripMenuItemFront.Image = global::SurferBuddy.Properties.Resources._3d_front;
            this.toolStripMenuItemFront.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemFront.Name = "toolStripMenuItemFront";
            this.toolStripMenuItemFront.Size = new System.Drawing.Size(158, 38);
            this.toolStripMenuItemFront.Text = "Front View";
            this.toolStripMenuItemFront.Click += new System.EventHandler(this.toolStripMenuItemFront_Click);
            // 
            // toolStripMenuItemBack
            // 
            this.toolStripMenuItemBack.Image = global::SurferBuddy.Properties.Resources._3d_back;
            this.toolStripMenuItemBack.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemBack.Name = "toolStripMenuItemBack";
            this.toolStripMenuItemBack.Size = new System.Drawing.Size(158, 38);
            this.toolStripMenuItemBack.Text = "Back View";
            this.toolStripMenuItemBack.Click += new System.EventHandler(this.toolStripMenuItemBack_Click);
            // 
            // toolStripMenuItemSide
            // 
            this.toolStripMenuItemSide.Image = global::SurferBuddy.Properties.Resources._3d_leftside;
            this.toolStripMenuItemSide.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemSide.Name = "toolStripMenuItemSide";
            this.toolStripMenuItemSide.Size = new System.Drawing.Size(158, 38);
            this.toolStripMenuItemSide.Text = "Side View";
            this.toolStripMenuItemSide.Click += new System.EventHandler(this.toolStripMenuItemSide_Click);
            // 
            // toolStripMenuItemBottom
            // 
            this.toolStripMenuItemBottom.Image = global::SurferBuddy.Properties.Resources._3d_bottom;
            this.toolStripMenuItemBottom.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemBottom.Name = "toolStripMenuItemBottom";
            this.toolStripMenuItemBottom.Size = new System.Drawing.Size(158, 38);
            this.toolStripMenuItemBottom.Text = "Bottom View";
            this.toolStripMenuItemBottom.Click += new System.EventHandler(this.toolStripMenuItemBottom_Click);
            // 
            // toolStripButtonBorder
            // 
            this.toolStripButtonBorder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonBorder.Image = global::SurferBuddy.Properties.Resources.border_32x32;
            this.toolStripButtonBorder.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonBorder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonBorder.Name = "toolStripButtonBorder";
            this.toolStripButtonBorder.Size = new System.Drawing.Size(36, 36);
            this.toolStripButtonBorder.Text = "toolStripButton1";
            this.toolStripButtonBorder.ToolTipText = "Border View";
            this.toolStripButtonBorder.Click += new System.EventHandler(this.toolStripButtonBorder_Click);
            // 
            // toolStripButtonCenter
            // 
            this.toolStripButtonCenter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCenter.Image = global::SurferBuddy.Properties.Resources.center_32x32;
            this.toolStripButtonCenter.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonCenter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCenter.Name = "toolStripButtonCenter";
            this.toolStripButtonCenter.Size = new System.Drawing.Size(36, 36);
            this.toolStripButtonCenter.Text = "toolStripButton1";
            this.toolStripButtonCenter.ToolTipText = "Object Center Move";
            this.toolStripButtonCenter.Click += new System.EventHandler(this.toolStripButtonCenter_Click);
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            // 
            // timerRequest
            // 
            this.timerRequest.Tick += new System.EventHandler(this.timerRequest_Tick);
            // 
            // waitControl
            // 
            this.waitControl.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.waitControl.BackColor = System.Drawing.Color.DarkRed;
            this.waitControl.Location = new System.Drawing.Point(233, 148);
            this.waitControl.Name = "waitControl";
            this.waitControl.Size = new System.Drawing.Size(51, 51);
            this.waitControl.TabIndex = 2;
            // 
            // ThreeDViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.waitControl);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.glControl);
            this.Name = "ThreeDViewer";
            this.Size = new System.Drawing.Size(523, 383);
            this.ControlRemoved += new System.Windows.Forms.ControlEventHandler(this.ThreeDViewer_ControlRemoved);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
