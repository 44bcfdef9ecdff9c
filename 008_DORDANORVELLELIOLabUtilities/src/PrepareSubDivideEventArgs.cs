/*
 * Event data carrying a pair of X and Y coordinates, fixed at construction.
 */
using System;

namespace DORDANOR.VELLELIO.Lab.Utilities {
    public class PrepareSubDivideEventArgs : EventArgs {
        public readonly double X;
        public readonly double Y;
        public PrepareSubDivideEventArgs(double x, double y) {
            X = x;
            Y = y;
        }
    }

}
