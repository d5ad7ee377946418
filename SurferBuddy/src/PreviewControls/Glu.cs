/*
 * Maps a window position back to object space the way gluUnProject does. The short overload reads
 * the current modelview, projection and viewport from OpenGL, so it needs a current GL context.
 * The longer one writes X, Y and Z into obj by reference and returns 1, or returns 0 and leaves
 * obj as it was when the unprojected W is zero.
 */
using System;
using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace SurferBuddy.PreviewControls
{
    public static class Glu
    {
        public static int UnProject(Vector3 win, ref Vector3 obj)
        {
            Matrix4 m;
            GL.GetFloat(GetPName.ModelviewMatrix, out m);
            Matrix4 p;
            GL.GetFloat(GetPName.ProjectionMatrix, out p);

            Int32[] viewport = new Int32[4];
            GL.GetInteger(GetPName.Viewport, viewport);

            return UnProject(win, m, p, viewport, ref obj);
        }

        public static int UnProject(Vector3 win, Matrix4 modelMatrix, Matrix4 projMatrix, Int32[] viewport, ref Vector3 obj)
        {
            return gluUnProject(win.X, win.Y, win.Z, modelMatrix, projMatrix, viewport, ref obj.X, ref obj.Y, ref obj.Z);
        }

        static Int32 gluUnProject(Single winx, Single winy, Single winz, Matrix4 modelMatrix, Matrix4 projMatrix, Int32[] viewport, ref Single objx, ref Single objy, ref Single objz)
        {
            Matrix4 finalMatrix = Matrix4.Mult(modelMatrix, projMatrix);

            finalMatrix.Invert();
            Vector4 input;

            input.X = winx;
            // Window Y is flipped against the viewport height, then x, y and depth are scaled into
            // -1..1. With viewport 0,0,800,600, window (400,150) gives x 0 and y (600-150)/600*2-1
            // = 0.5.
            input.Y = viewport[3] - winy;
            input.Z = winz;
            input.W = 1;

            // Map x, y and z to range -1 to 1
            input.X = (input.X - viewport[0]) / viewport[2];
            input.Y = (input.Y - viewport[1]) / viewport[3];

            input.X = input.X * 2 - 1;
            input.Y = input.Y * 2 - 1;
            input.Z = input.Z * 2 - 1;


            Vector4 output = Vector4.Transform(input, finalMatrix);
            if (output.W == 0.0)
            {
                return 0;
            }

            // Set output.
            output.X /= output.W;
            output.Y /= output.W;
            output.Z /= output.W;

            objx = output.X;
            objy = output.Y;
            objz = output.Z;

            return 1;
        }
    }
}
