/*
 * Compares two VizTypeString items. The shared type, ID and OrigUnit check of
 * VizTypeSingleComparer must pass, and then both string series must have equal length and equal
 * ordinal content at every index. There is no tolerance, so the base gets a null condition.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// Compares VizTypeString instances for HDMB report. 
    /// </summary>
    public class VizTypeStringComparer : VizTypeSingleComparer, IEqualityComparer<VizTypeString>, IEqualityComparer
    {
        public VizTypeStringComparer() : base(null)
        {
        }

        /// <see cref="IEqualityComparer{VizTypeString}"/>
        public bool Equals(VizTypeString reference, VizTypeString target)
        {
            var basicCheckResult = base.Equals(reference, target);
            if (!basicCheckResult)
                return false;

            if (reference == null && target == null)
                return true;

            // Past the base check, the items are either both null or both non-null, so both are
            // non-null when this line is reached.
            var referenceValues = reference.OrigValue.ToArray();
            var targetValues = target.OrigValue.ToArray();

            return referenceValues.SequenceEqual(targetValues);
        }

        /// <see cref="IEqualityComparer{VizTypeString}"/>
        public int GetHashCode(VizTypeString obj)
        {
            if (ReferenceEquals(obj, null))
                throw new ArgumentNullException(nameof(obj));
            // The hash comes from the concatenated values, so series such as "ab","c" and "a","bc"
            // share a hash, and null entries add nothing.
            return obj.OrigValue.ToArray().Aggregate(string.Empty, (current, value) => current + value).GetHashCode();
        }

        /// <see cref="IEqualityComparer"/>
        public new bool Equals(object reference, object target)
        {
            // Arguments that are not VizTypeString arrive as null.
            return Equals(reference as VizTypeString, target as VizTypeString);
        }

        /// <see cref="IEqualityComparer"/>
        public new int GetHashCode(object obj)
        {
            return GetHashCode(obj as VizTypeString);
        }
    }
}
