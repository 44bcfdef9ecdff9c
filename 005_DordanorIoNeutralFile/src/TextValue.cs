using System;

namespace Dordanor.Io.NeutralFile {

    /// <summary>
    /// ein Textwert
    /// </summary>
    [Serializable]
    public class TextValue : Value, IEquatable<TextValue> {

        /// <summary>
        /// Single quote first, then double quote. TryParse tries them in this order and ToString
        /// writes the single quote unless the text holds one.
        /// </summary>
        public const string Delimitors = "'\"";

        #region Equality Members

        public override bool Equals(object obj) {
            return this.Equals(obj as TextValue);
        }

        public bool Equals(TextValue other) {
            return other != null && string.Equals(Value, other.Value);
        }

        public override int GetHashCode() {
            return Value != null ? Value.GetHashCode() : 0;
        }

        #endregion

        /// <summary>
        /// erzeugt einen neuen Wert
        /// </summary>
        /// <param name="value"></param>
        public TextValue(string value) {
            if (value == null) {
                throw new ArgumentException(@"Content of a TextValue must not be null.", nameof(value));
            }
            Value = value;
        }

        /// <summary>
        /// enthält den Wert des Textes
        /// </summary>
        public string Value { get; private set; }

        /// <summary>
        /// parst den übergebenen Text in einen Wert
        /// </summary>
        /// <param name="line"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool TryParse(string line, out Value value) {
            value = null;
            int firstDelimiterPosition;
            // The first pair of single quotes wins even when a double-quoted string comes earlier
            // in the line. Anything outside the quotes is dropped.
            int length = GetStringLength(line, Delimitors[0], out firstDelimiterPosition);
            if (length == -1) {
                length = GetStringLength(line, Delimitors[1], out firstDelimiterPosition);
            }
            if (length != -1) {
                // Adjacent quotes give length 0, which makes an empty TextValue; this counts as a
                // successful parse.
                value = new TextValue(line.Substring(firstDelimiterPosition + 1, length));
            }
            return (value != null);
        }

        private static int GetStringLength(string line, char delimiter, out int firstDelimitorPosition) {
            int length = -1;
            firstDelimitorPosition = line.IndexOf(delimiter, 0);
            if (firstDelimitorPosition != -1) {
                var secondDelimitorPosition = line.IndexOf(delimiter, firstDelimitorPosition + 1);
                if (secondDelimitorPosition != -1) {
                    // Length of the text strictly between the quotes. For example, "'ab'" has
                    // quotes at 0 and 3, giving length 2.
                    length = (secondDelimitorPosition - firstDelimitorPosition) - 1;
                }
            }
            return length;
        }

        /// <summary>
        /// explizite Umwandlung in einen string
        /// </summary>
        /// <returns>
        /// Ergibt einen Wert, der darstellt, wie dieser Wert aussieht.
        /// </returns>
        public override string ToString() {
            // No escaping is applied; a text holding a single quote is written between double quotes.
            var delimitor = Value.IndexOf(Delimitors[0]) == -1 ? Delimitors[0] : Delimitors[1];
            return $"{delimitor}{Value}{delimitor}";
        }
    }
}
