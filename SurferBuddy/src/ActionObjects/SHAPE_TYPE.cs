/*
 * Names the primitive kinds a segment can carry; the SVG loader tags each segment with PATH, LINE,
 * RECTANGLE, ELLIPSE, CIRCLE, POLYLINE or TEXT.
 */
using System.Windows.Forms;


using OpenTK;
using OpenTK.Input;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

using System.Drawing.Imaging;

namespace SurferBuddy.ActionObjects
{
    public enum SHAPE_TYPE
    {
        POINT,
        LINE,
        MLINE,
        CIRCLE,
        ARC,
        ELLIPSE,
        SPLINE,
        POLYLINE,
        LWPOLYLINE,
        PATH,
        SOLID,
        HATCH,
        WITHOUT,
        RECTANGLE,
        TEXT,
        MTEXT,
    }
}
