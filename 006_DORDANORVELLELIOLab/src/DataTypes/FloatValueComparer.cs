/*
 * Float counterpart of DoubleValueComparer with the same three tests in order: exact equality,
 * both values within the zero threshold, and then an absolute or percent-relative tolerance around
 * the reference.
 */
using System;
using System.Collections.Generic;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// This class compares two float values.
    /// </summary>
    public class FloatValueComparer : IEqualityComparer<float>
    {
        private readonly ComparisonCondition _condition;
        
        public FloatValueComparer(ComparisonCondition condition)
        {
            _condition = condition;
        }

        public FloatValueComparer()
        {
            _condition = ComparisonCondition.DefaultAccuracy;
        }

        public bool Equals(float reference, float target)
        {
            if (object.Equals(reference, target))
                return true;
            // Values are considered as zero below the threshold.
            if (_condition.ConsiderAsZero(reference) && _condition.ConsiderAsZero(target))
                return true;
            if (_condition.IsAbsoluteAccuracy)
            {
                // Adding a float to a double yields a double, so the bounds keep the full
                // precision of Accuracy. The band is inclusive at both ends.
                double upper = reference + _condition.Accuracy;
                double lower = reference - _condition.Accuracy;

                if (target < lower || target > upper) 
                    return false;
            }
            else
            {
                var difference = Math.Abs(reference - target)/Math.Max(1e-11, Math.Abs(reference));
                // A NaN ratio counts as a mismatch, for example with a NaN target or with +∞
                // against −∞. Equal infinities were already accepted by the first check.
                if(double.IsNaN(difference) || difference > _condition.Accuracy / 100)
                return false;
            }
            return true;
        }

        public int GetHashCode(float obj)
        {
            return obj.GetHashCode();
        }
    }
}
