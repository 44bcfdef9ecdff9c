using DORDANOR.VELLELIO.Lab.DataTypes;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace DORDANOR.VELLELIO.Lab.Utilities
{
    /// <summary>
    /// Static helpers for number text. Output uses Culture, while parsing always accepts both ','
    /// and '.' as the decimal separator.
    /// </summary>
    public class StringFormatter
    {
        /// <summary>
        /// When null, ToString falls back to the current thread culture.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// Formats a value with the format string of the given unit category
        /// </summary>
        /// <param name="unitCategory">the unit category providing the format strings</param>
        /// <param name="value">the number to format</param>
        /// <returns></returns>
        public static string FormatValue(UnitCategory unitCategory, double value)
        {
            string formatString = GetFormatString(unitCategory, value);
            return FormatValue(value, formatString);
        }


        /// <summary>
        /// Formats a value with the given format string, or "0.##" if none is given
        /// </summary>
        /// <param name="value">the number to format</param>
        /// <param name="format">the format string</param>
        /// <returns></returns>
        public static string FormatValue(double value, string format)
        {
            if (string.IsNullOrEmpty(format))
                return value.ToString("0.##", Culture);
            else
                return value.ToString(format, Culture);
        }

        /// <summary>
        /// Get format string from a unit category and a given value.
        /// If scientific is used, a high precision format string without trailing zeros is returned.
        /// Otherwise, returns the default format string from input category
        /// </summary>
        public static string GetFormatString(UnitCategory category, double value)
        {
            // Returning an empty format makes FormatValue fall back to "0.##".
            if (category == null || double.IsNaN(value) || double.IsInfinity(value))
                return "";

            int exp = GetExponentFromScientific(value);
            // Zero never switches to scientific. Both thresholds are inclusive, so
            // UseScientificAbove 4 makes 12345 (exponent 4) scientific.
            bool bUseScientificFormat = Math.Abs(value) > 0 && (exp >= category.UseScientificAbove.Value || exp <= category.UseScientificBelow.Value);

            if (bUseScientificFormat)
                return category.FormatStringScientific;
            else
                return category.FormatString;
        }

        public static int GetExponentFromScientific(double value)
        {
            value = Math.Abs(value);
            // Only zero is below double.Epsilon, so zero gets exponent 0 instead of Log10's
            // negative infinity.
            if (value < double.Epsilon)
                return 0;

            // Rounding then stepping down gives the floor of Log10. For example, 999 has Log10
            // 2.9996, which rounds to 3, and since 10^3 > 999 the result is 2; 1000 stays 3.
            int exp = Convert.ToInt32(Math.Round(Math.Log10(value)));

            // Ensure right rounding for values slightly above rounded integers
            // such as 999 + epsilon just above "3"
            if (Math.Pow(10, exp) > value)
                exp--;
            return exp;
        }

        // basically provides the reverse operation to ToString()
        public static bool TryParse(string value, ref double dValue)
        {
            // dValue is left unchanged in this case.
            if (string.IsNullOrEmpty(value))
                return true; // Invalid, but not Unretryable

            // Commas become points before parsing, so "1,5" and "1.5" both give 1.5, and "1,000"
            // gives 1.
            return double.TryParse(value.Replace(',', '.'), NumberStyles.Float, CultureInfo.GetCultureInfo("en"), out dValue);
        }

        /// <summary>
        /// Same normalisation as TryParse, but throws instead of returning false.
        /// </summary>
        public static double ParseToDouble(string value)
        {
            return double.Parse(value.Replace(',', '.'), NumberStyles.Float, CultureInfo.GetCultureInfo("en"));
        }

        /// <summary>
        /// Ensure that strings don't exceed maxChar. If they do, shorten them, and add ... and the last three
        /// characters
        /// </summary>
        /// <param name="stringArray"></param>
        /// <param name="maxChars"></param>
        public static string[] ContractStrings(IReadOnlyList<string> stringArray, int maxChars)
        {
            // Null input yields one empty string, not an empty array.
            if (stringArray == null)
                return new string[] { "" };

            // minChars is 6, so maxChars is at least 7. With maxChars 10, "abcdefghijklmno"
            // becomes "abcd...mno": 4 + 3 + 3 characters.
            int minChars = "...".Length + 3;
            int startChars = minChars + 1;
            if (maxChars < startChars)
                maxChars = startChars;

            var count = stringArray.Count;
            var strings = new string[count];

            for (int idx = 0; idx < count; idx++)
            {
                var s = stringArray[idx];
                // Entries must not be null.
                if (s.Length > maxChars)
                {
                    string contracted = s.Substring(0, maxChars - minChars);
                    contracted = contracted + "..." + s.Substring(s.Length - 3, 3);
                    strings[idx] = contracted;
                }
                else
                    strings[idx] = s;
            }

            return strings;
        }

    }
}
