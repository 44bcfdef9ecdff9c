/*
 * Compares two VizTypeBool items. It first runs the shared type, ID and OrigUnit check of
 * VizTypeSingleComparer and then requires identical value series. No tolerance applies. The object
 * overloads serve the non-generic IEqualityComparer through which VizTypeComparerFactory hands
 * this comparer out and VizTypeNodeComparer calls it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// Compares VizTypeBool instances for HDMB report. Respecting accuracy when comparing instances.
    /// </summary>
    public class VizTypeBoolComparer : VizTypeSingleComparer, IEqualityComparer<VizTypeBool>, IEqualityComparer
    {
        /// <summary>
        /// ComparisonCondition stays null, and VizTypeNodeComparer passes that null on to any
        /// ValuesDifferent report entry.
        /// </summary>
        public VizTypeBoolComparer() : base(null)
        {
        }

        /// <see cref="IEqualityComparer{VizTypeBool}"/>
        public bool Equals(VizTypeBool reference, VizTypeBool target)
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

            // SequenceEqual requires the same count and the same value at every iteration index.
            return referenceValues.SequenceEqual(targetValues);
            
        }

        /// <see cref="IEqualityComparer{VizTypeBool}"/>
        public int GetHashCode(VizTypeBool obj)
        {
            if (ReferenceEquals(obj, null))
                throw new ArgumentNullException(nameof(obj));
            // The hash is the AND of all values, so it has only two outcomes: true for an all-true
            // or empty series and false otherwise.
            return obj.OrigValue.ToArray().Aggregate(true, (current, value) => current & value).GetHashCode();
        }

        /// <see cref="IEqualityComparer"/>
        public new bool Equals(object reference, object target)
        {
            // An argument that is not a VizTypeBool is passed on as null.
            return Equals(reference as VizTypeBool, target as VizTypeBool);
        }

        /// <see cref="IEqualityComparer"/>
        public new int GetHashCode(object obj)
        {
            return GetHashCode(obj as VizTypeBool);
        }
    }
}
