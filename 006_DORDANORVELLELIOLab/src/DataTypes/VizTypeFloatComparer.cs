/*
 * Float version of VizTypeDoubleComparer. After the shared type, ID and OrigUnit check, both
 * series are converted to the condition's unit when the accuracy is absolute. They are then
 * compared element by element by a FloatValueComparer that uses the same condition. Unlike the
 * double comparer, the parameterless constructor uses DefaultAccuracy rather than MaximumAccuracy,
 * so small relative differences are tolerated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// Compares VizTypeFloat instances for HDMB report. Respecting accuracy when comparing instances.
    /// </summary>
    public class VizTypeFloatComparer : VizTypeSingleComparer, IEqualityComparer<VizTypeFloat>, IEqualityComparer
    {
        public VizTypeFloatComparer(ComparisonCondition condition) : base(condition)
        {
        }
        
        public VizTypeFloatComparer() : base(ComparisonCondition.DefaultAccuracy)
        {
        }

        /// <see cref="IEqualityComparer{VizTypeFloat}"/>
        [SuppressMessage("ReSharper", "CompareOfFloatsByEqualityOperator")]
        public bool Equals(VizTypeFloat reference, VizTypeFloat target)
        {
            var basicCheckResult = base.Equals(reference, target);
            if (!basicCheckResult)
                return false;

            if (reference == null && target == null)
                return true;

            if (reference == null || target == null)
                return false;

            var referenceValues = ConvertToTargetUnit(reference);
            var targetValues = ConvertToTargetUnit(target);
            var valuesComparer = new FloatValueComparer(ComparisonCondition);
            // Lengths must match, and the reference element of each pair sets the bound. Example
            // with absolute accuracy 0.5: reference 10 and target 10.4 match, while target 10.6
            // does not.
            return referenceValues.SequenceEqual(targetValues, valuesComparer);
        }

        private float[] ConvertToTargetUnit(VizTypeFloat values)
        {
            // Values are converted only when the tolerance is absolute and the category group and
            // both units are known. Otherwise OrigValue is used as is, which stays consistent
            // because the base check requires equal OrigUnit.
            if (!ComparisonCondition.IsAbsoluteAccuracy ||
                values.UnitCategory?.Group == null ||
                string.IsNullOrEmpty(values.OrigUnit) ||
                string.IsNullOrEmpty(ComparisonCondition.Unit))
                return values.OrigValue.ToArray();
            return UnitManager.Convert(values.OrigValue.ToArray(), values.UnitCategory.Group.Name, values.OrigUnit, ComparisonCondition.Unit);
        }

        /// <see cref="IEqualityComparer{VizTypeFloat}"/>
        [SuppressMessage("ReSharper", "CompareOfFloatsByEqualityOperator")]
        public int GetHashCode(VizTypeFloat obj)
        {
            if (ReferenceEquals(obj, null))
                throw new ArgumentNullException(nameof(obj));
            // The hash is the sum of the raw float values, so items whose sums are equal share a
            // hash.
            return obj.OrigValue.ToArray().Sum().GetHashCode();
        }

        /// <see cref="IEqualityComparer"/>
        public new bool Equals(object reference, object target)
        {
            // Arguments that are not VizTypeFloat arrive as null.
            return Equals(reference as VizTypeFloat, target as VizTypeFloat);
        }

        /// <see cref="IEqualityComparer"/>
        public new int GetHashCode(object obj)
        {
            return GetHashCode(obj as VizTypeFloat);
        }
    }
}
