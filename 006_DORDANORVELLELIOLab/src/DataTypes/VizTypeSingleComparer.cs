/*
 * Holds the comparison condition for the VizType comparers and supplies the checks that each
 * derived Equals runs first: null handling, identical runtime type, identical ID and identical
 * OrigUnit. Derived comparers compare values only when these checks return true.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// This abstract class is a base class for a bunch of VizTypeSingle based IEqualityComparer implementations.
    /// </summary>
    public abstract class VizTypeSingleComparer : IEqualityComparer<VizTypeSingle>
    {
        private readonly ComparisonCondition _comparisonCondition;

        protected VizTypeSingleComparer(ComparisonCondition comparisonCondition)
        {
            _comparisonCondition = comparisonCondition;
        }

        public bool Equals(VizTypeSingle reference, VizTypeSingle target)
        {
            if (reference == null && target == null)
                return true;

            if (reference == null || target == null)
                return false;

            // The runtime types must match exactly, so a VizTypeFloat and a VizTypeDouble with the
            // same ID are never equal.
            if (reference.GetType() != target.GetType())
                return false;

            if (!string.Equals(reference.ID,target.ID))
                return false;

            // Because OrigUnit must be equal, derived comparers can skip unit conversion for
            // relative tolerances. Two null units count as equal.
            if (!string.Equals(reference.OrigUnit, target.OrigUnit))
                return false;

            return true;
        }

        /// <see cref="IEqualityComparer{VizTypeSingle}"/>
        public int GetHashCode(VizTypeSingle obj)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// This is null for the string, bool and long comparers. VizTypeNodeComparer reads it to
        /// attach to ValuesDifferent report entries.
        /// </summary>
        public ComparisonCondition ComparisonCondition => _comparisonCondition;
    }
}
