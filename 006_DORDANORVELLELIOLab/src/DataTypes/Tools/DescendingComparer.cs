using System.Collections.Generic;

namespace DORDANOR.VELLELIO.Lab.DataTypes.Tools
{
    public class DescendingComparer : IComparer<double>
    {
        #region Implementation of IComparer<in double>

        /// <summary>
        /// Compares two objects and returns a value indicating whether 
        /// one is less than, equal to, or greater than the other.
        /// </summary>
        /// <returns>
        /// A signed integer that indicates the relative values of x and y, as shown in the following table.
        ///  Value Meaning Less than zero x is less than y.Zero x equals y.Greater than zero x is greater than y.
        /// </returns>
        /// <param name="x">The first object to compare.</param><param name="y">The second object to compare.</param>
        public int Compare (double x, double y)
        {
            // Arguments are swapped to sort in descending order; CompareTo places NaN below all
            // numbers, so NaN sorts last here.
            return y.CompareTo (x);
        }

        #endregion
    }
}
