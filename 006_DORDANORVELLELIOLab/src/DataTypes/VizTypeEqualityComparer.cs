using System.Collections.Generic;


namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    public class VizTypeEqualityComparer : IEqualityComparer<VizTypeBase>
    {
        #region Implementation of IEqualityComparer<in VizTypeBase>

        /// <summary>
        /// Determines whether the specified objects are equal.
        /// </summary>
        /// <returns>
        /// true if the specified objects are equal; otherwise, false.
        /// </returns>
        /// <param name="x">The first object of type <paramref name="x"/> to compare.</param><param name="y">The second object of type <paramref name="y"/> to compare.</param>
        public bool Equals (VizTypeBase x, VizTypeBase y)
        {
            // Objects of different runtime types are never equal, even with the same logical path.
            if (x.GetType () != y.GetType ())
            {
                return false;
            }
            return (x.PathnameLogical == y.PathnameLogical);
        }

        #endregion

        #region Implementation of IEqualityComparer<in VizTypeBase>

        /// <summary>
        /// Returns a hash code for the specified object.
        /// </summary>
        /// <returns>
        /// A hash code for the specified object.
        /// </returns>
        /// <param name="obj">The <see cref="T:System.Object"/> for which a hash code is to be returned.</param><exception cref="T:System.ArgumentNullException">The type of <paramref name="obj"/> is a reference type and <paramref name="obj"/> is null.</exception>
        public int GetHashCode (VizTypeBase obj)
        {
            // The hash uses only PathnameLogical, which agrees with Equals because equal objects
            // always share that path; a null path throws.
            return obj.PathnameLogical.GetHashCode ();
        }

        #endregion
    }
}
