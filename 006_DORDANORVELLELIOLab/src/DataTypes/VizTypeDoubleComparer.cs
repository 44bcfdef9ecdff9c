/*
 * Compares two VizTypeDouble items. After the shared type, ID and OrigUnit check, both series are
 * brought into the condition's unit when the accuracy is absolute. They are then compared index by
 * index with a DoubleValueComparer built from the same condition. The parameterless constructor
 * uses MaximumAccuracy, so values pass only when identical. VizTypeComparerFactory uses the
 * constructor that takes a condition whenever it has one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// Compares VizTypeDouble instances for HDMB report. Respecting accuracy when comparing instances.
    /// </summary>
    public class VizTypeDoubleComparer : VizTypeSingleComparer, IEqualityComparer<VizTypeDouble>, IEqualityComparer
    {
        public VizTypeDoubleComparer(ComparisonCondition condition) : base(condition)
        {
        }

        public VizTypeDoubleComparer() : base(ComparisonCondition.MaximumAccuracy)
        {
        }

        /// <see cref="IEqualityComparer{VizTypeDouble}"/>
        [SuppressMessage("ReSharper", "CompareOfFloatsByEqualityOperator")]
        public bool Equals(VizTypeDouble reference, VizTypeDouble target)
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
            var valuesComparer = new DoubleValueComparer(ComparisonCondition);
            // Series of different lengths never match. In each pair the reference element is the
            // base of the absolute band or of the relative ratio.
            return referenceValues.SequenceEqual(targetValues, valuesComparer);
        }

        private double[] ConvertToTargetUnit(VizTypeDouble values)
        {
            // Conversion matters only for absolute accuracy, whose tolerance is expressed in
            // ComparisonCondition.Unit. A relative percentage needs no unit, and the base check
            // has already required equal OrigUnit, so raw values are comparable. Raw values are
            // also used when the category group, the source unit or the target unit is missing.
            if (ComparisonCondition == null ||
                !ComparisonCondition.IsAbsoluteAccuracy ||
                values.UnitCategory?.Group == null ||
                string.IsNullOrEmpty(values.OrigUnit) ||
                string.IsNullOrEmpty(ComparisonCondition.Unit))
                return values.OrigValue.ToArray();
            return UnitManager.Convert(values.OrigValue.ToArray(), values.UnitCategory.Group.Name, values.OrigUnit, ComparisonCondition.Unit);
        }

        /// <see cref="IEqualityComparer{VizTypeDouble}"/>
        [SuppressMessage("ReSharper", "CompareOfFloatsByEqualityOperator")]
        public int GetHashCode(VizTypeDouble obj)
        {
            if (ReferenceEquals(obj, null))
                throw new ArgumentNullException(nameof(obj));
            // The hash is the sum of the raw, unconverted values.
            return obj.OrigValue.ToArray().Aggregate(0d, (current, value) => current + value).GetHashCode();
        }

        /// <see cref="IEqualityComparer"/>
        public new bool Equals(object reference, object target)
        {
            // Arguments that are not VizTypeDouble arrive as null.
            return Equals(reference as VizTypeDouble, target as VizTypeDouble);
        }

        /// <see cref="IEqualityComparer"/>
        public new int GetHashCode(object obj)
        {
            return GetHashCode(obj as VizTypeDouble);
        }
    }
}
