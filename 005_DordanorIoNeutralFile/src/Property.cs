/*
 * A 'designator = value' line. Parse splits the line with a regex and hands the value text to
 * Value.Parse, and Format writes it back with the name padded to a fixed column.
 * TryParseDesignator recovers just the name from a line whose value failed to parse, for use by
 * the error handler.
 */
using System;

namespace Dordanor.Io.NeutralFile
{
    public class Property : DocumentObject, IEquatable<Property>
    {
        private const string EquationSymbol = "=";
        /// <summary>
        /// Column width for Format. "Width" (5 characters) gets 27 spaces, so ' = ' starts at the
        /// same column for every name of up to 32 characters.
        /// </summary>
        const int Padding = 32;

        public Property(string label, Value value) : base(label)
        {
            if (String.IsNullOrEmpty(label))
            {
                throw new ArgumentException(nameof(label));
            }

            Value = value;
        }

        public Value Value { get; }

        public NumericValue Numeric => (Value as NumericValue);

        public TextValue Text => (Value as TextValue);

        public static Property Parse(string line, int startIndex = 0)
        {
            // Names may contain word characters only. A line like "a.b = 1" does not match, so
            // Parse returns null. "Width = 12.5" gives the name "Width" and the value text "12.5".
            var regex = new System.Text.RegularExpressions.Regex(@"^[ \t]*([\w\d]+)[ \t]*=[ \t]*([^\r\n]+)[ \t]*$", System.Text.RegularExpressions.RegexOptions.Multiline);
            var match = regex.Match(line);
            if (match.Success)
            {
                if (match.Groups.Count < 2)
                {
                    throw new Exceptions.InvalidDesignatorException("invalid designator detected", null) { Designator = line };
                }
                var designator = match.Groups[1].Value;
                // Exceptions from Value.Parse propagate to the caller, and the deserializer wraps
                // them as line errors.
                var value = Dordanor.Io.NeutralFile.Value.Parse(match.Groups[2].Value.Trim());
                return new Property(designator, value);
            }
            return null;
        }

        public static bool TryParseDesignator(string line, out string designator)
        {
            // Only the text before the first '=' is taken, and it is trimmed.
            int equationSymbolIndex = line.IndexOf(EquationSymbol, 0, StringComparison.Ordinal);

            if (equationSymbolIndex >= 0)
            {
                var designatorString = line.Substring(0, equationSymbolIndex).Trim();

                if (!((designatorString.Contains("\""))|| (designatorString.Contains("'"))) && !String.IsNullOrEmpty(designatorString)) // a valid designator can not contain quotation symbols
                {
                    designator = designatorString;
                    return true;
                }

            }

            designator = null;
            return false;
        }

        public bool Equals(Property other)
        {
            if (other == null)
            {
                return false;
            }

            // Static object.Equals lets two properties with null values compare equal.
            return Equals(Value, other.Value) && Designator == other.Designator;
        }

        public override bool Equals(object obj)
        {
            return Equals((obj as Property));
        }

        public override int GetHashCode()
        {
            if (Value == null)
            {
                return Designator.GetHashCode();
            }
            else
            {
                return Designator.GetHashCode() ^ Value.GetHashCode();
            }
        }

        public override string ToString()
        {
            return $"{Designator} = {Value}";
        }


        public override string Format()
        {
            var paddingWidth = Padding - Designator.Length;
            // Names of 32 characters or more get no padding.
            var paddingString = paddingWidth <= 0 ? "": "".PadLeft(paddingWidth);
            return $"{Designator}{paddingString} = {Value}";
        }
    }
}
