/*
 * Base of cell and property values. Parse turns raw text into a numeric or text value, trying the
 * numeric form first and throwing when neither accepts it.
 */
using Dordanor.Io.NeutralFile.Exceptions;
using System;

namespace Dordanor.Io.NeutralFile {
    public abstract class Value {
        /// <summary>
        /// Analysiert den übergebenen Text in eine Value
        /// </summary>
        /// <param name="text">Zu analysierender Text</param>
        /// <returns>Value</returns>
        public static Value Parse(string text) {
            if (text == null) {
                throw new ArgumentNullException(nameof(text));
            }

            // Null was ruled out above, so this rejects only the empty string.
            if (string.IsNullOrEmpty(text)) {
                throw new ArgumentException(nameof(text));
            }

            Value value;
            if (!NumericValue.TryParse(text, out value)) {
                // Only reached when the numeric parse fails, so text that reads as a number never
                // becomes a TextValue.
                TextValue.TryParse(text, out value);
            }

            if (value != null) {
                return value;
            }

            // The raw text is kept in ParsedText, and Table.ReadRow wraps this exception in a
            // TableRowException.
            throw new ValueParsingException("invalid value") { ParsedText = text };
        }
    }
}
