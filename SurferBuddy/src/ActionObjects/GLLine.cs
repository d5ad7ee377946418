/*
 * Line segment between two OpenTK points; the two-PointF constructor leaves Z at zero.
 */
using OpenTK;
using System.Drawing;

namespace SurferBuddy.ActionObjects
{
	public class GLLine
	{
		public Vector3 p1;

		public Vector3 p2;

		public GLLine(PointF a, PointF b)
		{
			p1.X = a.X;
			p1.Y = a.Y;
			p2.X = b.X;
			p2.Y = b.Y;
		}

		public GLLine(PointF a, PointF b, float z)
		{
			p1.X = a.X;
			p1.Y = a.Y;
			p1.Z = z;
			p2.X = b.X;
			p2.Y = b.Y;
			p2.Z = z;
		}

		public GLLine(Vector3 v1, Vector3 v2)
		{
			p1 = v1;
			p2 = v2;
		}
	}
}
