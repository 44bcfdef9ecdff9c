using System;
using System.Windows;

namespace DORDANOR.VELLELIO.Lab.Utilities
{
    /// <summary>
    /// A static class for point manipulations.
    /// </summary>
    public static class PointExtension
    {
        /// <summary>
        /// Is the test point above, on, or below the line poin0-point1
        /// </summary>
        /// <param name="testPoint">Point to test</param>
        /// <param name="p0">Point 0</param>
        /// <param name="p1">Point 1</param>
        /// <returns>1 if above; 0 if on; -1 if below the line point0-point1.</returns>
        public static int IsAboveBelowLine(this Point testPoint, Point p0, Point p1)
        {
            // Sign of the cross product of p0->p1 and p0->testPoint; e.g. p0=(0,0), p1=(1,0),
            // test=(0,1) gives 1.
            return Math.Sign((p1.X - p0.X) * (testPoint.Y - p0.Y) - (p1.Y - p0.Y) * (testPoint.X - p0.X));
        }
    }
}
