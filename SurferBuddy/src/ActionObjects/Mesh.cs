/*
 * Triangle with a normal and three vertices that also serves as its own comparer for sorting.
 */
using OpenTK;
using System;
using System.Collections.Generic;

namespace SurferBuddy.ActionObjects
{
    public class Mesh : IComparer<Mesh>
	{
		public Vector3 normal;

		public Vector3 p0;

		public Vector3 p1;

		public Vector3 p2;

        /// <summary>
        /// Orders triangles by their lowest vertex Z, ascending, and sorts null before any
        /// triangle. Here x and y are the two meshes, not axes, so lowestX and lowestY are their
        /// minimum Z values.
        /// </summary>
        public int Compare(Mesh x, Mesh y)
        {
            if (x == null)
            {
                if (y == null)
                {
                    return 0;
                }

                return -1;
            }
            else
            {
                if (y == null)
                {
                    return 1;
                }

                float lowestX = Math.Min(x.p0.Z, Math.Min(x.p1.Z, x.p2.Z));
                float lowestY = Math.Min(y.p0.Z, Math.Min(y.p1.Z, y.p2.Z));
                if (lowestX < lowestY)
                {
                    return -1;
                }

                if (lowestX > lowestY)
                {
                    return 1;
                }

                return 0;
            }
        }
    }
}
