using System;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// This class describes value comparison conditions.
    /// <remarks>The values that are to be compared have to be float or double data type before converting to units. After that they are of type 'double', regardless if the source values were of type 'float' or 'double'</remarks>
    /// </summary>
    public class ComparisonCondition
    {
        /// <summary>
        /// A unit equal to this marker selects relative (percent) accuracy. Any other unit means
        /// absolute accuracy.
        /// </summary>
        private const string RelativeComparisonIndicator = "%";

        /// <summary>
        /// A setting for an absolute accuracy of Zero and relative accuracy of 0 percent.
        /// </summary>
        public static ComparisonCondition MaximumAccuracy => new ComparisonCondition(0, RelativeComparisonIndicator, 0);
        /// <summary>
        /// Default value for relative accuracy of 0,001 percent and consider as zero value 10^-10.
        /// </summary>
        public static ComparisonCondition DefaultAccuracy => new ComparisonCondition(0.001, RelativeComparisonIndicator, 1e-10);

        /// <summary>
        /// 
        /// </summary>
        /// <param name="accuracy"></param>
        /// <param name="unit"></param>
        /// <param name="threshold">Value below which both values are considered as zero</param>
        public ComparisonCondition(double accuracy, string unit, double? threshold)
        {
            // An Accuracy of 2 with unit "%" allows a 2 percent deviation. An Accuracy of 2 with
            // unit "K" allows plus or minus 2 in that unit.
            IsAbsoluteAccuracy = unit != RelativeComparisonIndicator;
            Unit = unit;
            // Negative inputs are stored as their absolute value.
            Accuracy = Math.Abs(accuracy);
            if (threshold.HasValue)
                Threshold = Math.Abs((double)threshold);
        }

        public bool IsAbsoluteAccuracy { get; }
        public double Accuracy { get; }
        /// <summary>
        /// Value below which both values are considered as zero
        /// </summary>
        public double? Threshold { get; }
        public string Unit { get; }
        
        /// <summary>
        /// When Threshold is null, the lifted comparison is false, so no value is treated as zero.
        /// </summary>
        public bool ConsiderAsZero(double value)
        {
            return Math.Abs(value) <= Threshold;
        }
    }
}
