/*
 * Decides whether two doubles match under a ComparisonCondition, using DefaultAccuracy when none
 * is given. Equals tries three tests in turn: exact equality, both values within the zero
 * threshold, and then either an absolute band around the reference or a relative difference given
 * in percent of the reference.
 */
using System;
using System.Collections.Generic;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// This class compares two double values.
    /// </summary>
    public class DoubleValueComparer : IEqualityComparer<double>
    {
        private readonly ComparisonCondition _condition;

        public DoubleValueComparer(ComparisonCondition condition)
        {
            _condition = condition;
        }

        public DoubleValueComparer()
        {
            _condition = ComparisonCondition.DefaultAccuracy;
        }

        public bool Equals(double reference, double target)
        {
            // object.Equals ends in Double.Equals, so two NaN values match here even though NaN ==
            // NaN is false.
            if (object.Equals(reference, target))
                return true;
            // Values are considered as zero below the threshold.
            if (_condition.ConsiderAsZero(reference) && _condition.ConsiderAsZero(target))
                return true;

            if (_condition.IsAbsoluteAccuracy)
            {
                var upper = reference + _condition.Accuracy;
                var lower = reference - _condition.Accuracy;

                // The absolute bounds are inclusive. With reference 10 and accuracy 0.5, a target
                // of 10.5 passes.
                if (target < lower || target > upper) 
                    return false;
            }
            else
            {
                // The divisor is |reference| with a floor of 1e-11, so a zero reference does not
                // divide by zero. Accuracy is a percentage, hence the division by 100. Example:
                // reference 100, target 100.0005 and accuracy 0.001 give a ratio of 5e-6 against a
                // limit of 1e-5, so the values match.
                var difference = Math.Abs(reference - target) / Math.Max(1e-11, Math.Abs(reference));
                if (double.IsNaN(difference) || difference > _condition.Accuracy / 100)
                    return false;
            }
            return true;
        }

        public int GetHashCode(double obj)
        {
            return obj.GetHashCode();
        }
    }
}
