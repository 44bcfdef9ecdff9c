/*
 * Compares two VizTypeLong items exactly. The shared type, ID and OrigUnit check of
 * VizTypeSingleComparer must pass, and then both integer series must hold the same values in the
 * same order. No accuracy applies, so the base gets a null condition, and the factory creates this
 * comparer without one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// Compares VizTypeLong instances for HDMB report. 
    /// </summary>
    public class VizTypeLongComparer : VizTypeSingleComparer, IEqualityComparer<VizTypeLong>, IEqualityComparer
    {
        public VizTypeLongComparer() : base(null) { }


        /// <see cref="IEqualityComparer{VizTypeLong}"/>
        public bool Equals(VizTypeLong reference, VizTypeLong target)
        {
            var basicCheckResult = base.Equals(reference, target);
            if (!basicCheckResult)
                return false;

            if (reference == null && target == null)
                return true;

            if (reference == null || target == null)
                return false;

            var referenceValues = reference.OrigValue.ToArray();
            var targetValues = target.OrigValue.ToArray();

            // Integer values need no tolerance, so a difference in count or at any index makes the
            // items unequal.
            return referenceValues.SequenceEqual(targetValues);
        }

        /// <see cref="IEqualityComparer{VizTypeLong}"/>
        public int GetHashCode(VizTypeLong obj)
        {
            if (ReferenceEquals(obj, null))
                throw new ArgumentNullException(nameof(obj));
            // Values are summed as double, so the accumulator cannot wrap around as a long sum
            // could, though large totals lose precision.
            return obj.OrigValue.ToArray().Aggregate(0d, (current, value) => current + value).GetHashCode();
        }

        /// <see cref="IEqualityComparer"/>
        public new bool Equals(object reference, object target)
        {
            // Arguments that are not VizTypeLong are passed on as null.
            return Equals(reference as VizTypeLong, target as VizTypeLong);
        }

        /// <see cref="IEqualityComparer"/>
        public new int GetHashCode(object obj)
        {
            return GetHashCode(obj as VizTypeLong);
        }
    }
}
