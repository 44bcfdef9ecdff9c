/*
 * Numeric property value. It is nullable so the literal 'null' can be stored and written back.
 * TryParse accepts that literal case-insensitively, or an invariant-culture double; ToString
 * writes invariant text or 'null'.
 */
using System;
using System.Globalization;

namespace Dordanor.Io.NeutralFile
{
	public class NumericValue : Value, IEquatable<NumericValue>
	{
		private const string NullString = "null";
		public const char Delimitor = '\0';

		public bool Equals(NumericValue other)
		{
			// Compares the nullable doubles, so two null values are equal.
			return other?.Value.Equals(Value) ?? false;
		}

		public override int GetHashCode()
		{
			return Value.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as NumericValue);
		}

		public NumericValue(double? value)
		{
			Value = value;
		}

		public double? Value { get; }

	    public static bool TryParse(string line, out Value value)
	    {
            value = null;

            if (String.Equals((line.Trim()), NullString, StringComparison.CurrentCultureIgnoreCase))
            {
                value = new NumericValue(null);
                return true;
            }

            double numericValue;
            // Sign, exponent, thousands separators and surrounding spaces are allowed, so
            // "1,234.5e2" parses to 123450 and "5-" parses to -5.
            if (!double.TryParse(line.Substring(0), NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent | NumberStyles.AllowLeadingSign | NumberStyles.AllowTrailingSign | NumberStyles.AllowThousands | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, CultureInfo.InvariantCulture, out numericValue))
            {
                return false;
            }

            value = new NumericValue(numericValue);
            return true;
        }
    

		public override string ToString()
		{
            return Value?.ToString(CultureInfo.InvariantCulture) ?? NullString;
		}
	}
}
