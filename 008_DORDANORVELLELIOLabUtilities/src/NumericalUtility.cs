/*
 * Checks that doubles fit inside the decimal range. It also filters a drag selection down to the
 * numeric data series that hold at least one such value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DORDANOR.VELLELIO.Lab.DataTypes;

namespace DORDANOR.VELLELIO.Lab.Utilities
{
    public class NumericalUtility
    {
        public static bool IsDecimalValue(double value)
        {
            // Both bounds are exclusive, so values equal to the decimal limits count as out of
            // range.
            return (value > (double)decimal.MinValue && value < (double)decimal.MaxValue);
        }

        public static bool IsValidDecimalValue(double value)
        {
            return (!double.IsNaN(value) && !double.IsInfinity(value) && IsDecimalValue(value));
        }

        public static bool ContainsValidValues(ICollection list)
        {
            double[] work = new double[list.Count];

            // The copy requires the collection's elements to be doubles; other element types make
            // it throw.
            list.CopyTo(work, 0);

            return work.Any(IsValidDecimalValue);
        }

        public static IEnumerable<INumericDataSeries> GetValidNumericDataSeries(VizTypeSelection selection)
        {
            if (selection == null || !selection.Any(t => t is INumericDataSeries))
                return null;
            // The result is lazy, so ContainsValidValues runs again on each enumeration. Null
            // comes back only when no element is a numeric series. Series that all lack a valid
            // value give an empty sequence.
            return selection.Where(t => t is INumericDataSeries).Cast<INumericDataSeries>().Where(series => ContainsValidValues(series.YValues.Values));
        }
    }
}
