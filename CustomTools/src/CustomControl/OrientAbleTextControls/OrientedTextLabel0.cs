using System.Windows.Forms;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using CustomControl.OrientAbleTextControls;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Design;
using System.Drawing.Imaging;


namespace CustomControl.OrientAbleTextControls
{
    /// <summary>
    /// Enumerates the kinds of orientation the text can be drawn on.
    /// </summary>
    public enum Orientation : int
    {
        /// <summary>
        /// The text whirls.
        /// </summary>
        Arc,
        /// <summary>
        /// The text appears circular.
        /// </summary>
        Circle,
        /// <summary>
        /// The text appears in the same direction to the initial string.
        /// </summary>
        Rotate
    }
    /// <summary>
    ///Indicates the orientation of text.
    /// </summary>
    public enum Direction : int
    {
        /// <summary>
        ///The text is in the forward direction.
        /// </summary>
        Clockwise,
        /// <summary>
        /// The text is in the reverse direction.
        /// </summary>
        AntiClockwise
    }

    /// <summary>
    /// Implements unconstrained orientation of text.
    /// </summary>
    public class OrientedTextLabel0 : Label
    {
        /// <summary>
        /// Angle in degrees, clockwise. It is converted to radians before use with Math.Sin and
        /// Math.Cos.
        /// </summary>
        double rotationAngle;
        /// <summary>
        /// The text is in the same direction to be set forth.
        /// </summary>
        string text;
        /// <summary>
        /// Kind of orientation.
        /// </summary>
        Orientation textOrientation;
        /// <summary>
        /// Not set in the constructor, so it starts as Clockwise, the first enum value.
        /// </summary>
        Direction textDirection;
        /// <summary>
        /// The default constructor of OrientedTextLabel
        /// This constructor initializes members as follows:
        ///  - This implements no orientation nor direction.
        ///  - The size of the control is 105 x 12 .
        /// </summary>
        public OrientedTextLabel0()
            : base()
        {
            rotationAngle = 0.0;
            text = "";
            textOrientation = Orientation.Rotate;
            Size = new Size(105, 12);
        }

        /// <summary>
        /// Angle to be rotated. This value is expressed by degree such that it shows in the clockwise.
        /// </summary>
        [Description("Rotation Angle"), Category("Appearance")]
        public double RotationAngle
        {
            get { return rotationAngle; }
            set
            {
                rotationAngle = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Kind of orientation.
        /// </summary>
        [Description("Kind of Text Orientation"), Category("Appearance")]
        public Orientation TextOrientation
        {
            get { return textOrientation; }
            set
            {
                textOrientation = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Direction of the Text
        /// </summary>
        [Description("Direction of the Text"), Category("Appearance")]
        public Direction TextDirection
        {
            get { return textDirection; }
            set
            {
                textDirection = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Display Text
        /// </summary>
        [Description("Display Text"), Category("Appearance")]
        public override string Text
        {
            // The text is kept in this field and not passed to the base Label, and it is empty
            // until set. An empty string divides by zero length in Arc, which gives a non-finite
            // angle, but no character is drawn.
            get { return text; }
            set
            {
                text = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Draws all text itself and does not call base.OnPaint. Each case resets the transform
        /// after drawing, so the next glyph starts from identity.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            StringFormat stringFormat = new StringFormat();
            stringFormat.Alignment = StringAlignment.Center;
            stringFormat.Trimming = StringTrimming.None;

            Brush tBrush = new SolidBrush(ForeColor);
            float w = g.MeasureString(text, Font).Width;
            float h = g.MeasureString(text, Font).Height;

            // Radius is 90% of half the shorter side. For example, a 200 x 100 control gives 45.
            float radius = 0f;
            if (ClientRectangle.Width < ClientRectangle.Height)
                radius = ClientRectangle.Width * 0.9f / 2;
            else
                radius = ClientRectangle.Height * 0.9f / 2;

            switch (textOrientation)
            {
                case Orientation.Arc:
                    // Radians per character, so the whole string spans 2w/r radians. For example,
                    // w = 90, r = 45 and 9 characters give about 0.444 rad each.
                    double unitAngle = 2 * w / radius / text.Length;					// 2 * w / r / length
                    if (textDirection == Direction.Clockwise)
                    {
                        for (int i = 0; i < text.Length; i++)
                        {
                            // The position is measured from the top-left of a 2r square. Angle 0
                            // puts the glyph at (0, r), and the circle centre is (r, r).
                            g.TranslateTransform((float)(radius * (1 - Math.Cos(unitAngle * i + rotationAngle / 180 * Math.PI))),
                                                 (float)(radius * (1 - Math.Sin(unitAngle * i + rotationAngle / 180 * Math.PI))));
                            // 180 * x / Math.PI converts radians to degrees. The -90 turns each
                            // glyph along the tangent. Because rotation is prepended, the glyph
                            // turns about its own origin before it is moved.
                            g.RotateTransform((float)(-90 + rotationAngle + 180 * unitAngle * i / Math.PI));
                            g.DrawString(text[i].ToString(), Font, tBrush, 0.0f, 0.0f);
                            g.ResetTransform();
                        }
                    }
                    else
                    {
                        for (int i = 0; i < text.Length; i++)
                        {
                            // Flipping the sign of the sine term mirrors the path about y = r, so
                            // the characters run the other way.
                            g.TranslateTransform((float)(radius * (1 - Math.Cos(unitAngle * i + rotationAngle / 180 * Math.PI))),
                                                 (float)(radius * (1 + Math.Sin(unitAngle * i + rotationAngle / 180 * Math.PI))));
                            g.RotateTransform((float)(-90 - rotationAngle - 180 * unitAngle * i / Math.PI));
                            g.DrawString(text[i].ToString(), Font, tBrush, 0.0f, 0.0f);
                            g.ResetTransform();
                        }
                    }
                    break;
                case Orientation.Circle:
                    if (textDirection == Direction.Clockwise)
                    {
                        for (int i = 0; i < text.Length; i++)
                        {
                            // Characters are spread evenly around the full circle. For example, 12
                            // characters are 30 degrees apart.
                            g.TranslateTransform((float)(radius * (1 - Math.Cos(2 * Math.PI / text.Length * i + rotationAngle / 180 * Math.PI))),
                                                 (float)(radius * (1 - Math.Sin(2 * Math.PI / text.Length * i + rotationAngle / 180 * Math.PI))));
                            g.RotateTransform(-90 + (float)rotationAngle + (360f / text.Length) * i);
                            g.DrawString(text[i].ToString(), Font, tBrush, 0.0f, 0.0f);
                            g.ResetTransform();
                        }
                    }
                    else
                    {
                        for (int i = 0; i < text.Length; i++)
                        {
                            g.TranslateTransform((float)(radius * (1 - Math.Cos(2 * Math.PI / text.Length * i + rotationAngle / 180 * Math.PI))),
                                                 (float)(radius * (1 + Math.Sin(2 * Math.PI / text.Length * i + rotationAngle / 180 * Math.PI))));
                            g.RotateTransform(-90 - (float)rotationAngle - (360f / text.Length) * i);
                            g.DrawString(text[i].ToString(), Font, tBrush, 0.0f, 0.0f);
                            g.ResetTransform();
                        }
                    }
                    break;
                case Orientation.Rotate:
                    double rad1 = rotationAngle / 180 * Math.PI;
                    // Places the rotated string so that its centre falls on the control centre. At
                    // 0 degrees this is ((Width - w) / 2, (Height - h) / 2).
                    g.TranslateTransform((float)(ClientRectangle.Width + h * Math.Sin(rad1) - w * Math.Cos(rad1)) / 2,
                                         (float)(ClientRectangle.Height - h * Math.Cos(rad1) - w * Math.Sin(rad1)) / 2);
                    g.RotateTransform((float)rotationAngle);
                    g.DrawString(text, Font, tBrush, 0.0f, 0.0f);
                    g.ResetTransform();
                    break;
            }
            tBrush.Dispose();
            stringFormat.Dispose();
        }
    }

}
