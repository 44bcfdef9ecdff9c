/*
 * Holds a table of values under a header row. Parse builds an empty table from a brace-delimited
 * header line, and ReadRow turns each following text line into an array of Values that AddRow
 * stores. Rows keep insertion order, and each row's cells are also filed into per-column lists
 * keyed by the upper-cased header, so Rows and Content hold the same Value objects. Format writes
 * the header in braces and then the rows, all tab-separated. Equality compares headers, dimensions
 * and every cell in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

using Dordanor.Io.NeutralFile.Exceptions;

namespace Dordanor.Io.NeutralFile {

    [Serializable]
    public class Table : DocumentObject, ITable, IEquatable<Table> {
        /// <summary>
        /// Tab separates cells and headers on output; when reading, a space is accepted as a
        /// fallback.
        /// </summary>
        public const char ValueDelimitor = '\t';
        private const char Space = ' ';
        /// <summary>
        /// Matches semicolon-separated digit lists such as "1;2;3" or "4;"; such cells are kept as
        /// InvalidValue instead of being parsed.
        /// </summary>
        private const string SeparatedNumberListPattern = @"^(\d+;)+(\d+)*$";
        /// <summary>
        /// The first character opens the header line and the second closes it; Parse and
        /// RenderHeader both use this pair.
        /// </summary>
        public const string Delimitors = "{}";
        /// <summary>
        /// Headers keep their original case here, while Content keys are upper-cased.
        /// </summary>
        protected readonly string[] ColumnHeaders;
        /// <summary>
        /// Every stored array has exactly one entry per header, which AddRow enforces.
        /// </summary>
        protected readonly List<Value[]> Rows;

        /// <summary>
        /// Gets Dictionary containing all Columns-Header and the corresponding Table Values
        /// </summary>
        public IDictionary<string, List<Value>> Content { get; }

        /// <summary>
        /// erzeugt eine neue Tabelle
        /// </summary>
        /// <param name="columnHeaders">Spaltennamen</param>
        public Table(string[] columnHeaders) : base(string.Empty) {
            // A null header array is rejected before any state is built.
            if (columnHeaders == null) {
                throw new ArgumentNullException(nameof(columnHeaders));
            }
            // Rejects any null or empty header name.
            if (columnHeaders.Count(string.IsNullOrEmpty) > 0) {
                throw new ArgumentException("not all table headers are valid.", nameof(columnHeaders));
            }
            ColumnHeaders = columnHeaders;
            Rows = new List<Value[]>();
            Content = new Dictionary<string, List<Value>>();
            // Dictionary.Add throws ArgumentException when two headers are identical or differ
            // only in case, because the keys are upper-cased.
            ColumnHeaders.ToList().ForEach(header => Content.Add(header.ToUpperInvariant(), new List<Value>()));
        }

        /// <summary>
        /// The base designator is empty, so the designator is rebuilt from the headers on each
        /// call; for headers A and B it is "A", tab, "B".
        /// </summary>
        public override string Designator {
            get {
                StringBuilder sb = new StringBuilder();

                // so muß ich das machen, wegen dem delimitor
                sb.Append(ColumnHeaders[0]);
                for (int i = 1; i < ColumnHeaders.Length; i++) {
                    sb.Append(ValueDelimitor).Append(ColumnHeaders[i]);
                }

                return sb.ToString();
            }
        }

        /// <summary>
        /// fügt der Tabelle eine neue Zeile hinzu
        /// </summary>
        /// <param name="values"></param>
        public void AddRow(Value[] values) {
            // values must not be null, and its length must equal the number of headers.
            if (values.Length != ColumnHeaders.Length) {
                throw new ArgumentException(nameof(values));
            }
            // The same array is kept in Rows and fed into the column lists, so changing a cell
            // through one is seen through the other.
            Rows.Add(values);
            var index = 0;
            // The captured index advances in header order, so values[i] lands in the list of
            // column i.
            ColumnHeaders.ToList().ForEach(header => Content[header.ToUpperInvariant()].Add(values[index++]));
        }

        /// <summary>
        /// Headers and column keys survive, and only the data is removed.
        /// </summary>
        public void Clear() {
            Rows.Clear();
            Content.Values.ToList().ForEach(column => column.Clear());
        }

        public Value GetValue(int iColumn, int iRow) {
            // There is no bounds check here, so an out-of-range row or column throws from the list
            // or array indexer.
            return Rows[iRow][iColumn];
        }

        public Value[] ReadRow(string line) {
            // Trims the line and collapses runs of spaces; for example, "1   2" becomes "1 2",
            // while tabs are left as they are.
            string s = RemoveMultipleOccurences(line, Space);
            string[] arrValues = s.Split(ValueDelimitor);
            // Tabs are tried first; for three headers the line "1 2 3" yields one tab part, so the
            // split falls back to spaces and yields three parts.
            if (arrValues.Length != ColumnHeaders.Length) {
                // try Space as value delimitor
                arrValues = s.Split(Space);
                if (arrValues.Length != ColumnHeaders.Length) {
                    // Row carries the raw, unnormalised line.
                    throw new TableRowException("data row has different number of columns than header") { Row = line };
                }
            }
            Value[] values = new Value[ColumnHeaders.Length];
            try {
                for (int i = 0; i < ColumnHeaders.Length; i++) {
                    // "---" or "null" in any case become InvalidValue holding the untrimmed cell
                    // text; other cells reach Value.Parse untrimmed.
                    if (arrValues[i].Trim() == "---" || arrValues[i].Trim().ToLower() == "null") {
                        values[i] = new InvalidValue(arrValues[i]);
                    } else if (Regex.IsMatch(arrValues[i].Trim(), SeparatedNumberListPattern)) {
                        values[i] = new InvalidValue(arrValues[i]);
                    } else {
                        values[i] = Value.Parse(arrValues[i]);
                    }
                }
            } catch (Exception ex) {
                // Any failure, including a ValueParsingException from Value.Parse, is wrapped with
                // the original as inner exception; Row is not set on this path.
                throw new TableRowException("data row parsing failure", ex);
            }
            return values;
        }

        /// <summary>
        /// Trim removes all surrounding whitespace, then each run of the symbol shrinks to a single
        /// occurrence; "a   b" with space gives "a b".
        /// </summary>
        private static string RemoveMultipleOccurences(string text, char symbol) {
            var sb = new StringBuilder();
            var newText = text.Trim();
            bool foundChar = false;
            foreach (var cText in newText) {
                if (cText == symbol) {
                    if (!foundChar) {
                        foundChar = true;
                        sb.Append(cText);
                    }
                } else {
                    foundChar = false;
                    sb.Append(cText);
                }
            }

            // Characters other than the symbol are copied unchanged and reset the run tracking.
            return sb.ToString();
        }

        /// <summary>
        /// parst den übergebenen <see cref="text"/>
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public new static Table Parse(string text) {
            // start delimitor "{"
            int iStart = text.IndexOf(Delimitors[0], 0);
            // The opening brace must be the very first character, so leading whitespace or a data
            // line makes Parse return null.
            if (iStart != 0) {
                // kein Körper gefunden
                return null;
            }
            // ende delimitor "}"
            int iEnd = text.IndexOf(Delimitors[1], iStart + 1);
            // nur wenn ein ende gefunden wird, dann ein body
            if (iEnd == -1) {
                // Without a closing brace there is no header body, and null is returned.
                return null;
            }

            // Only the text between the braces is used, and anything after the closing brace is
            // ignored.
            string tablebody = text.Substring(iStart + 1, iEnd - iStart - 1);
            // remove multiple symbols
            tablebody = RemoveMultipleOccurences(tablebody, Space);
            // split it
            string[] columns = tablebody.Split(ValueDelimitor, Space);
            // "{A\tB C}" gives headers A, B and C; a tab next to a space leaves an empty entry,
            // which the constructor rejects with ArgumentException.
            return new Table(columns);
        }

        /// <summary>
        /// explizite Umwandlung in einen string
        /// </summary>
        /// <returns>
        /// Ergibt einen Wert, der darstellt, wie diese Table aussieht.
        /// </returns>
        public override string ToString() {
            // Headers joined by a bar; for headers A and B the result is "<TABLE:A|B>".
            return ("<TABLE:" + CreateHeader('|', ColumnHeaders) + ">");
        }

        /// <summary>
        /// formatiert die Table
        /// </summary>
        public override string Format() {
            // The header and rows are written with no indent, and the output has no trailing
            // newline.
            StringBuilder sb = new StringBuilder();
            this.RenderHeader(sb, 0);
            this.RenderData(sb, 0);
            return sb.ToString();
        }

        #region protected methods

        /// <summary>
        /// erzeugt einen Header
        /// </summary>
        /// <param name="delimitor"></param>
        /// <param name="columns"></param>
        /// <returns></returns>
        public static string CreateHeader(char delimitor, params string[] columns) {
            // Needs at least one column, since the first entry is written before the loop adds a
            // delimiter in front of each later column.
            StringBuilder sb = new StringBuilder();
            // so muß ich das machen, wegen dem delimitor
            sb.Append(columns[0]);
            for (int i = 1; i < columns.Length; i++) {
                sb.Append(delimitor).Append(columns[i]);
            }
            return sb.ToString();
        }

        protected void RenderHeader(StringBuilder sb, int indent) {
            // PadLeft on the empty string yields exactly indent spaces.
            sb.Append(string.Empty.PadLeft(indent)).Append(Delimitors[0]);
            sb.Append(CreateHeader(ValueDelimitor, ColumnHeaders));
            sb.Append(Delimitors[1]);
            // A table without rows is a single header line with no line break.
            if (this.NumberOfRows > 0) {
                sb.AppendLine();
            }
        }

        protected void RenderData(StringBuilder sb, int indent) {
            // RenderDataRow writes nothing when there are no rows, so this first call is harmless
            // on an empty table.
            this.RenderDataRow(sb, indent, 0);
            for (int row = 1; row < Rows.Count; row++) {
                sb.AppendLine();
                this.RenderDataRow(sb, indent, row);
            }
        }

        protected string GetValueText(int column, int row) {
            Value value = this.GetValue(column, row);
            // A null cell is written as "null", which ReadRow reads back as an InvalidValue rather
            // than null.
            return value == null ? "null" : value.ToString();
        }

        protected void RenderDataRow(StringBuilder sb, int indent, int rowIndex) {
            if (Rows.Count > 0) {
                // erste Spalte
                string svalue = GetValueText(0, rowIndex);
                sb.Append(string.Empty.PadLeft(indent)).Append(svalue);
                // Rest der Spalte
                for (int x = 1; x < ColumnHeaders.Length; x++) {
                    svalue = GetValueText(x, rowIndex);
                    sb.Append(ValueDelimitor).Append(svalue);
                }
            }
        }

        public Value[] GetRow(int row) {
            // A negative row passes this check, but the List indexer then throws
            // ArgumentOutOfRangeException too.
            if (row >= NumberOfRows) {
                throw new ArgumentOutOfRangeException(nameof(row));
            }
            return Rows[row];
        }

        /// <summary>
        /// Column count is fixed by the constructor's headers.
        /// </summary>
        public int NumberOfColumns { get { return ColumnHeaders.Length; } }
        public int NumberOfRows { get { return Rows.Count; } }

        #endregion

        #region equality members

        public override bool Equals(object obj) {
            return Equals(obj as Table);
        }

        public override int GetHashCode() {
            // The hash sums the hashes of the cells and the joined headers, so reordering rows or
            // cells within a column gives the same hash, while Equals is order-sensitive. Unequal
            // tables can therefore share a hash, which is allowed. Each cell must be non-null, or
            // GetHashCode throws. The sum wraps around instead of overflowing.
            return (Rows != null) ? unchecked(Rows.Aggregate(0, (sum, row) => row.Aggregate(sum, (rowSum, value) => rowSum + value.GetHashCode())) +
                                    string.Join("", ColumnHeaders).GetHashCode()) : string.Join("", ColumnHeaders).GetHashCode();
        }

        public bool Equals(Table table) {
            // Designators compare headers case-sensitively and in order, and the row and column
            // counts must also match.
            if (table != null && table.Designator == this.Designator && table.NumberOfRows == this.NumberOfRows && table.NumberOfColumns == this.NumberOfColumns) {
                var rowsEqual = true;
                for (var i = 0; i < this.NumberOfRows; i++) {
                    // SequenceEqual uses each Value's Equals cell by cell; the loop does not stop
                    // at the first unequal row.
                    rowsEqual &= this.Rows[i].SequenceEqual(table.Rows[i]);
                }
                // The per-column Content dictionary is not compared separately.
                return rowsEqual;
            }
            return false;
        }

        #endregion
    }
}
