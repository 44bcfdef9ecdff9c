/*
 * Parses a text selection such as "1;3-5" into indices of a list of values, matching each number
 * to a nearby entry. FindSelectionItems splits the text, and ParseSelection treats each item as a
 * single value or a range. FindNearestIndex maps numbers to indices using FindIndexAfterValue plus
 * one of three finders that choose between neighbours. The lookups assume the list is sorted
 * ascending. Malformed numbers, bad ranges, or a multi-selection where it is not allowed surface
 * as exceptions, which TryParseSelection turns into a boolean.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dordanor.Multilingual;
using System.Threading;
namespace DORDANOR.VELLELIO.Lab.Utilities
{
    public class SimulationStepSelectionUtil
    {
        /// <summary>
        /// Checks only the syntax and the multi-selection rule: it parses against a fixed list {1,
        /// 2, 3} and discards the indices. Any exception, including a FormatException from a bad
        /// number, yields false.
        /// </summary>
        public static bool TryParseSelection(string sel, bool multiselectable)
        {
            bool ret = false;
            SimulationStepSelectionUtil selUtil = new SimulationStepSelectionUtil();
            List<double> values = new List<double>() { 1, 2, 3 };
            List<int> newSelection = new List<int>();
            try
            {
                selUtil.ParseSelection(sel, newSelection, values, multiselectable);
                ret = true;
            }
            catch (System.Exception)
            {

            }
            return ret;
        }

        /// <summary>
        /// Appends indices to newSelection without clearing it or removing duplicates: "2;2" with
        /// values {1, 2, 3} adds 1 twice. A null or empty string adds nothing and does not throw.
        /// </summary>
        public virtual void ParseSelection(string sel, List<int> newSelection, List<double> values, bool multipleSelectionAllowed)
        {
            if (!string.IsNullOrEmpty(sel))
            {
                string[] selection_items = FindSelectionItems(sel); // split after ';', ignore emptys
                // Without multi-selection, more than one item or any range is rejected.
                if (selection_items.Length > 1 && multipleSelectionAllowed == false)
                {
                    throw new System.ApplicationException("Multiple selection not allowed"); // no multi-selection allowed.
                }
                for (int i = 0; i < selection_items.Length; i++)
                {
                    if (selection_items[i].Contains("-"))
                    {
                        //value range, e.g. 2-4

                        if (!multipleSelectionAllowed)
                        {
                            throw new System.ApplicationException("Multiple selection not allowed"); // no multi-selection allowed.
                        }
                        else
                        {
                            parseValueRange(newSelection, values, selection_items, i);
                        }
                    }
                    else
                    {
                        //single value


                        parseSingleValue(newSelection, values, selection_items, i);
                    }
                }
            }
        }

        private void parseSingleValue(List<int> newSelection, List<double> values, string[] selectionItems, int i)
        {
            // Values outside the list clamp to an end: 10 with {1, 2, 3} selects index 2.
            double sel = double.Parse(selectionItems[i], Thread.CurrentThread.CurrentCulture);

            int indexInValues = FindNearestIndex(values, sel, false, false);
            if (indexInValues >= 0)
            {
                newSelection.Add(indexInValues);
            }
        }

        private void parseValueRange(List<int> newSelection, List<double> values, string[] selectionItems, int i)
        {
            char[] delim = { '-' };
            string[] values_str = selectionItems[i].Split(delim);
            // Exactly one '-' is allowed, so "1-2-3" fails here.
            if (values_str.Length != 2)
            {
                throw new ArgumentException(Resource.InvalidFormat);
            }
            else
            {
                double first = double.Parse(values_str[0]);
                double last = double.Parse(values_str[1]);
                if (first > last)
                {
                    throw new ArgumentException(Resource.InvalidFormat);
                }

                // The start rounds up and the end rounds down, so only values inside the range are
                // taken. With {1, 2, 3}, "1.5-2.5" gives index 1 alone, and "2.2-2.8" gives start
                // 2 and end 1, so nothing is added.
                int indexInValuesStart = FindNearestIndex(values, first, true, false); // must be at or slightly after start point
                int indexInValuesEnd = FindNearestIndex(values, last, false, true); // must be before or at end point
                if (indexInValuesStart <= indexInValuesEnd)
                {
                    for (int indCount = indexInValuesStart; indCount <= indexInValuesEnd; indCount++)
                    {
                        newSelection.Add(indCount);
                    }
                }
            }
        }

        public virtual string[] FindSelectionItems(string sel)
        {
            // Spaces are removed before splitting, so " 2 ; ;4 - 6" becomes ["2", "4-6"].
            return sel.Replace(" ", "").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public virtual int FindNearestIndex(List<double> possibleValues, double number, bool searchUp = false, bool searchDown = false)
        {
            if (possibleValues == null)
                return -1;
            // A number below the first value clamps to 0, and one at or above the last clamps to
            // Count - 1, whatever the search direction. An empty list also yields 0; only a null
            // list gives -1.
            int indexAfterValue = FindIndexAfterValue(possibleValues, number);

            if (indexAfterValue == 0)
            {
                return 0;
            }

            if (indexAfterValue == possibleValues.Count)
            {
                return indexAfterValue - 1;
            }

            // indexAfterValue is 1.. count - 1
            if (searchUp)
            {
                return FindIndexSearchUp(possibleValues, number, indexAfterValue);
            }
            else if (searchDown)
            {
                return FindIndexSearchDown(possibleValues, number, indexAfterValue);
            }
            else
            {
                return FindIndexSearchNeutral(possibleValues, number, indexAfterValue);
            }

        }

        public virtual int FindIndexSearchNeutral(List<double> possibleValues, double number, int indexAfterValue)
        {
            checkIndexInRangeForFinders(possibleValues, indexAfterValue);
            double valueBefore = possibleValues[indexAfterValue - 1];
            double valueAfter = possibleValues[indexAfterValue];
            // Picks the nearer neighbour by relative position, with ties going up: with {1, 2, 3},
            // 2.4 gives 0.4 and index 1, while 2.5 gives 0.5 and index 2.
            if ((number - valueBefore) / (valueAfter - valueBefore) < 0.5)
            {
                return indexAfterValue - 1;
            }

            return indexAfterValue;
        }

        public virtual int FindIndexSearchDown(List<double> possibleValues, double number, int indexAfterValue)
        {

            checkIndexInRangeForFinders(possibleValues, indexAfterValue);

            // indexAfterValue points at the first value above number, so the one before it is the
            // largest value not above number.
            return indexAfterValue - 1;
        }

        public virtual int FindIndexSearchUp(List<double> possibleValues, double number, int indexAfterValue)
        {
            checkIndexInRangeForFinders(possibleValues, indexAfterValue);

            // The previous value is at most number; it is taken only on an exact match, and
            // otherwise the next, larger value is taken.
            if (indexAfterValue > 0 && possibleValues[indexAfterValue - 1] == number)
            {
                return indexAfterValue - 1;
            }

            return indexAfterValue;
        }

        /// <exception cref="System.ArgumentNullException">Thrown if possibleValues is null.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Thrown if indexAfterValue is smaller 1 or larger than possibleValues count - 1.</exception>
        private static void checkIndexInRangeForFinders(List<double> possibleValues, int indexAfterValue)
        {
            if (possibleValues == null)
            {
                throw new System.ArgumentNullException("possibleValues");
            }
            // Accepts 1 to Count - 1, the range left after the clamping in FindNearestIndex, so
            // both neighbours exist.
            if (indexAfterValue <= 0 || indexAfterValue >= possibleValues.Count)
            {
                throw new System.ArgumentOutOfRangeException("indexAfterValue", "Allowed Range: [1, " + (possibleValues.Count).ToString() + "]");
            }
        }

        public virtual int FindIndexAfterValue(List<double> possibleValues, double number)
        {
            if (possibleValues == null)
            {
                throw new System.ArgumentNullException("possibleValues");
            }

            int index = 0;
            // A linear scan counts the leading values not above number; with {1, 2, 3}, 2.4 gives
            // 2, 0.5 gives 0 and 5 gives 3.
            while (index < possibleValues.Count && number >= possibleValues[index])
            {
                ++index;
            }
            return index;
        }
    }
}
