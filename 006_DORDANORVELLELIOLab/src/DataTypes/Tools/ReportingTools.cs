/*
 * Scores how far two arrays differ as a root mean square of per-element relative errors, and keeps
 * a small sorted list of the worst scores with their descriptions for a report. The methods share
 * no state of their own; the SortedList passed by the caller carries results from
 * AddOrUpdateDeviations to FormatTopDeviations.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DORDANOR.VELLELIO.Lab.DataTypes.Tools
{
    public class ReportingTools
    {
        #region Fields
        public static string LargestDeviationsText = "Largest numeric deviations";
        #endregion

        #region Methods

        /// <summary>
        /// Arrays of different length return 0. Each pair gives |a-b|/max(a,b), squares are summed,
        /// divided by the length, then rooted. Example: [2,4] vs [1.5,4] gives errors 0.25 and 0,
        /// so sqrt(0.0625/2) ≈ 0.177. Empty arrays give 0/0, which is NaN.
        /// </summary>
        public static double RootMeanSquareDeviation<T>(T[] arr1, T[] arr2)
        {
            double rootMeanSquareDeviation = 0.0;
            if (arr1.Length != arr2.Length)
            {
                return 0.0;
            }
            for (int i = 0; i < arr1.Length; i++)
            {
                // Elements that are not IConvertible add nothing but still count in the divisor.
                var d1 = arr1[i] as IConvertible;
                if (d1 != null)
                {
                    var d2 = arr2[i] as IConvertible;
                    if (d2 != null)
                    {
                        double val1 = d1.ToDouble(null);
                        double val2 = d2.ToDouble(null);
                        double maxValue = Math.Max(val1, val2);

                        // The error is divided by the larger signed value; squaring removes the
                        // sign when both values are negative.
                        double relativeError = Math.Abs(maxValue) < Double.Epsilon || Double.IsNaN(maxValue) ? 0.0 : Math.Abs(val1 - val2) / maxValue;
                        rootMeanSquareDeviation += relativeError * relativeError;
                    }
                }
            }

            return Math.Sqrt(rootMeanSquareDeviation / arr1.Length);
        }

        /// <summary>
        /// An empty list yields no lines. Otherwise there is a header, then one numbered line per
        /// entry in the list's sort order, with RMS rounded to at most three decimals, e.g. "(1)
        /// name (RMS = 0.177)".
        /// </summary>
        public static IList<string> FormatTopDeviations(SortedList<double, string> topDeviations)
        {
            IList<String> lines = new List<string>();
            if (topDeviations.Any())
            {
                lines.Add(ReportingTools.LargestDeviationsText + " (top " + topDeviations.Count + "):");
                for (Int32 i = 0; i < topDeviations.Count; ++i)
                {
                    lines.Add(String.Format("\t({0}) {1} (RMS = {2:0.###})", i + 1, topDeviations.ElementAt(i).Value, topDeviations.ElementAt(i).Key));
                }
            }

            return lines;
        }

        /// <summary>
        /// NaN scores are dropped. A colliding key is bumped by 1e-7 until free, e.g. 0.25 becomes
        /// 0.2500001. Past three entries, the one sorting last under the list's comparer is
        /// removed.
        /// </summary>
        public static void AddOrUpdateDeviations(SortedList<double, string> topDeviations, double rmsDiff, string description)
        {
            if (Double.IsNaN(rmsDiff))
            {
                return;
            }

            while (topDeviations.ContainsKey(rmsDiff))   // Note: not uncommon with double key comparison...
            {
                rmsDiff += 0.0000001;
            }

            topDeviations.Add(rmsDiff, description);

            if (topDeviations.Count > 3)
            {
                topDeviations.Remove(topDeviations.Last().Key);
            }
        }
        #endregion
    }
}
