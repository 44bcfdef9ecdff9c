// Stand-in for Telerik.Windows.Documents.Spreadsheet.Utilities.NameConverter: A1-style cell names
// to zero-based indexes and back, as 015 DordanorVellelioLabIo calls it.
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace Telerik.Windows.Documents.Spreadsheet.Utilities
{
    public static class NameConverter
    {
        private static readonly Regex CellName = new Regex(@"^(\$?)([A-Za-z]+)(\$?)([0-9]+)$");

        /// <summary>"$B$3" gives row 2 and column 1, both absolute.</summary>
        public static void ConvertCellNameToIndex(string cellName, out bool isRowAbsolute, out int rowIndex,
                                                  out bool isColumnAbsolute, out int columnIndex)
        {
            var match = CellName.Match(cellName?.Trim() ?? string.Empty);
            if (!match.Success)
            {
                throw new ArgumentException($"<{cellName}> is no cell name", nameof(cellName));
            }

            isColumnAbsolute = match.Groups[1].Length > 0;
            isRowAbsolute = match.Groups[3].Length > 0;
            columnIndex = ConvertColumnNameToIndex(match.Groups[2].Value);
            rowIndex = int.Parse(match.Groups[4].Value) - 1;
        }

        public static string ConvertCellIndexToName(int rowIndex, int columnIndex)
        {
            return ConvertColumnIndexToName(columnIndex) + (rowIndex + 1);
        }

        /// <summary>"B3:D9"; a single cell gives its own name.</summary>
        public static string ConvertCellIndexesToName(int fromRowIndex, int fromColumnIndex, int toRowIndex, int toColumnIndex)
        {
            var from = ConvertCellIndexToName(fromRowIndex, fromColumnIndex);
            return fromRowIndex == toRowIndex && fromColumnIndex == toColumnIndex
                ? from
                : from + ":" + ConvertCellIndexToName(toRowIndex, toColumnIndex);
        }

        private static int ConvertColumnNameToIndex(string columnName)
        {
            var index = 0;
            foreach (var ch in columnName.ToUpperInvariant())
            {
                index = index * 26 + (ch - 'A' + 1);
            }

            return index - 1;
        }

        private static string ConvertColumnIndexToName(int columnIndex)
        {
            var name = new StringBuilder();
            for (var n = columnIndex + 1; n > 0; n = (n - 1) / 26)
            {
                name.Insert(0, (char) ('A' + (n - 1) % 26));
            }

            return name.ToString();
        }
    }
}
