/*
 * Finds the smallest or largest value of a numeric series, counting only values the series reports
 * as valid. When a selection is given, only the listed positions count. GetMin and GetMax follow
 * the same steps. They return NaN for an empty series, when no valid value remains, or when the
 * result's text does not parse as a double.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Visualizer.Tools;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    class MinMaxValue<T>
    {
        public static double GetMin(VizTypeSingleNumeric<T> series, IList<int> selection)
        {
            if (series.Value.Count > 0)
            {
                T min;
                // A null selection means the whole series.
                if (selection == null)
                {
                    var elemResult = series.Value as IEnumerable<T>;
                    if (elemResult.Where<T>(elem => series.IsValidValue(elem)).Any())
                        min = elemResult.Where<T>(elem => series.IsValidValue(elem)).Min();
                    else return Double.NaN;
                }
                else
                {
                    // The sub-list is disposed once the extreme value has been taken from it.
                    using (var values = series.Value.SubList(selection))
                    {
                        // OfType drops any element that is not a T before validity is checked.
                        var elemValues = values.OfType<T>();
                        if (elemValues.Where<T>(elem => series.IsValidValue(elem)).Any())
                            min = elemValues.Where<T>(elem => series.IsValidValue(elem)).Min();
                        else return Double.NaN;
                    }
                }

                double val;
                if (Double.TryParse(min.ToString(), out val))
                    return Convert.ToDouble(min);
            }
            return Double.NaN;
        }

        public static double GetMax(VizTypeSingleNumeric<T> series, IList<int> selection)
        {
            if (series.Value.Count > 0)
            {
                T max;
                if (selection == null)
                {
                    var elemResult = series.Value as IEnumerable<T>;
                    if (elemResult.Where<T>(elem => series.IsValidValue(elem)).Any())
                        max = elemResult.Where<T>(elem => series.IsValidValue(elem)).Max();
                    else return Double.NaN;
                }
                else
                {
                    using (var values = series.Value.SubList(selection))
                    {
                        var elemValues = values.OfType<T>();
                        if (elemValues.Where<T>(elem => series.IsValidValue(elem)).Any())
                            max = elemValues.Where<T>(elem => series.IsValidValue(elem)).Max();
                        else return Double.NaN;
                    }
                }

                double val;
                if (Double.TryParse(max.ToString(), out val))
                    return Convert.ToDouble(max);
            }
            return Double.NaN;
        }
    }
}
