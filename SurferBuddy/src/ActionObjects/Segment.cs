/*
 * Lines of one shape with drawing settings, defaulting to black, width 0.1 and no fill.
 */
using System.Collections.Generic;
using System.Drawing;

namespace SurferBuddy.ActionObjects
{
	public class Segment
	{
		public SHAPE_TYPE Type;

		public int idxStart;

		public int idxEnd;

		public bool IsFill;

		public List<GLLine> lines = new List<GLLine>();

		public Color color = Color.Black;

		public float lineWidth = 0.1f;
	}
}
