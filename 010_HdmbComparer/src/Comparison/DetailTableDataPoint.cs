using System;
using DORDANOR.VELLELIO.Lab.DataTypes;

namespace HdmbComparer.Comparison
{
    /// <summary>
    /// Represents a row inside the comparison detail table.
    /// </summary>
    public class DetailTableDataPoint
    {
        /// <summary>
        /// Creates a new DetailTableDataPoint.
        /// </summary>
        /// <param name="time">The value of the time axis.</param>
        /// <param name="referenceValue">The value of the x reference value.</param>
        /// <param name="comparativeValue">The value of the comparative axis.</param>
        /// <param name="comparisonCondition">The ExtendedValueComparer.ComparisonCondition.Check for specific Equal-Rules.</param>
        public DetailTableDataPoint(float time, object referenceValue, object comparativeValue, ComparisonCondition comparisonCondition)
        {
            // Widening float to double keeps the float's exact value, not its decimal text, so
            // 0.1f becomes about 0.100000001.
            Time = Convert.ToDouble(time);
            ReferenceValue = referenceValue;
            ComparativeValue = comparativeValue;
            IsEqual = CheckEquality(referenceValue, comparativeValue, comparisonCondition);
        }

        /// <summary>
        /// Handles the comparision between single or non single values. This method is necessary because 
        /// references are stored only once, comparative values for every comparison.
        /// </summary>
        internal static bool CheckEquality(object referenceValue, object comparativeValue, ComparisonCondition comparisonCondition)
        {
            // Tolerance comparison applies only when both values have the same floating type; a
            // double paired with a float falls through to plain equality.
            if (referenceValue is double referenceVal && comparativeValue is double comparativeVal)
            {
                //Handle double values.
                return new DoubleValueComparer(comparisonCondition).Equals(referenceVal, comparativeVal);
            }

            if (referenceValue is float refValF && comparativeValue is float compValF)
            {
                return new FloatValueComparer(comparisonCondition).Equals(refValF, compValF);
            }

            // Static object.Equals: two nulls are equal, one null is unequal, otherwise the
            // value's own Equals decides.
            return Equals(referenceValue, comparativeValue);
        }

        /// <summary>
        /// Gets the time axis value.
        /// </summary>
        public double Time { get; }

        /// <summary>
        /// Gets the value of the reference document.
        /// </summary>
        public object ReferenceValue { get; }

        /// <summary>
        /// Gets the value of the comparative document.
        /// </summary>
        public object ComparativeValue { get; }

        /// <summary>
        /// Gets value indicating whether the reference and comparative value are considered equal.
        /// </summary>
        public bool IsEqual { get; }
    }
}
