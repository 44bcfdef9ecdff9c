// Stand-in for the Telerik Document Processing spreadsheet model (Telerik.Windows.Documents.Spreadsheet):
// workbook, worksheets, cells, ranges, values, number formats and fills, with only the members that
// 015 DordanorVellelioLabIo calls. Written from those callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Telerik.Windows.Documents.Spreadsheet
{
    /// <summary>A zero-based cell position.</summary>
    public class CellIndex
    {
        public CellIndex(int rowIndex, int columnIndex)
        {
            RowIndex = rowIndex;
            ColumnIndex = columnIndex;
        }

        public int RowIndex { get; }
        public int ColumnIndex { get; }
    }

    /// <summary>Undo history of a workbook; the stand-in keeps no steps, only the switch.</summary>
    public class WorkbookHistory
    {
        public bool IsEnabled { get; set; } = true;
    }
}

namespace Telerik.Windows.Documents.Spreadsheet.Model.Protection
{
    public class WorksheetProtectionOptions
    {
        public static WorksheetProtectionOptions Default { get; } = new WorksheetProtectionOptions();
    }
}

namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    using Telerik.Windows.Documents.Spreadsheet.Model.Protection;

    /// <summary>A rectangle of cells from FromIndex to ToIndex, both included.</summary>
    public class CellRange
    {
        public CellRange(int fromRowIndex, int fromColumnIndex, int toRowIndex, int toColumnIndex)
        {
            FromIndex = new CellIndex(fromRowIndex, fromColumnIndex);
            ToIndex = new CellIndex(toRowIndex, toColumnIndex);
        }

        public CellIndex FromIndex { get; }
        public CellIndex ToIndex { get; }
        public int RowCount => ToIndex.RowIndex - FromIndex.RowIndex + 1;
        public int ColumnCount => ToIndex.ColumnIndex - FromIndex.ColumnIndex + 1;

        public bool IntersectsWith(CellRange other)
        {
            return FromIndex.RowIndex <= other.ToIndex.RowIndex && other.FromIndex.RowIndex <= ToIndex.RowIndex &&
                   FromIndex.ColumnIndex <= other.ToIndex.ColumnIndex && other.FromIndex.ColumnIndex <= ToIndex.ColumnIndex;
        }

        /// <summary>The overlap of both ranges; for ranges that do not overlap, the bounds cross.</summary>
        public CellRange Intersect(CellRange other)
        {
            return new CellRange(Math.Max(FromIndex.RowIndex, other.FromIndex.RowIndex),
                                 Math.Max(FromIndex.ColumnIndex, other.FromIndex.ColumnIndex),
                                 Math.Min(ToIndex.RowIndex, other.ToIndex.RowIndex),
                                 Math.Min(ToIndex.ColumnIndex, other.ToIndex.ColumnIndex));
        }

        internal IEnumerable<Tuple<int, int>> Cells()
        {
            for (var row = FromIndex.RowIndex; row <= ToIndex.RowIndex; row++)
                for (var col = FromIndex.ColumnIndex; col <= ToIndex.ColumnIndex; col++)
                    yield return Tuple.Create(row, col);
        }
    }

    /// <summary>The ranges selected in a sheet at one moment.</summary>
    public class SelectionState
    {
        public SelectionState(IEnumerable<CellRange> selectedRanges)
        {
            SelectedRanges = selectedRanges.ToList();
        }

        public IEnumerable<CellRange> SelectedRanges { get; }
    }

    public class Workbook : IDisposable
    {
        private Worksheet _activeWorksheet;

        public WorksheetCollection Worksheets { get; } = new WorksheetCollection();

        public WorkbookHistory History { get; } = new WorkbookHistory();

        /// <summary>The sheet set last, or the first sheet.</summary>
        public Worksheet ActiveWorksheet
        {
            get => _activeWorksheet ?? Worksheets.FirstOrDefault();
            set => _activeWorksheet = value;
        }

        // This model has no layout to update, so suspending and resuming change nothing.
        public void SuspendLayoutUpdate() { }

        public void ResumeLayoutUpdate() { }

        public void Dispose()
        {
            Worksheets.Clear();
            _activeWorksheet = null;
        }
    }

    public class WorksheetCollection : IEnumerable<Worksheet>
    {
        private readonly List<Worksheet> _worksheets = new List<Worksheet>();

        public int Count => _worksheets.Count;

        /// <summary>The sheet with the given name, or null.</summary>
        public Worksheet this[string name] => _worksheets.FirstOrDefault(ws => ws.Name == name);

        internal Worksheet Add(string name)
        {
            var worksheet = new Worksheet(name);
            _worksheets.Add(worksheet);
            return worksheet;
        }

        internal void Clear() => _worksheets.Clear();

        public IEnumerator<Worksheet> GetEnumerator() => _worksheets.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    internal class CellData
    {
        public ICellValue Value = EmptyCellValue.Instance;
        public CellValueFormat Format = CellValueFormat.GeneralFormat;
        public IFill Fill;
    }

    public class Worksheet
    {
        internal readonly Dictionary<Tuple<int, int>, CellData> CellStore = new Dictionary<Tuple<int, int>, CellData>();
        internal readonly Dictionary<int, double> ColumnWidths = new Dictionary<int, double>();

        internal Worksheet(string name)
        {
            Name = name;
            Cells = new Cells(this);
            Columns = new Columns(this);
        }

        public string Name { get; set; }

        public Cells Cells { get; }

        public Columns Columns { get; }

        /// <summary>From A1 to the last row and column holding a value.</summary>
        public CellRange UsedCellRange
        {
            get
            {
                var used = CellStore.Where(kv => kv.Value.Value.ResultValueType != CellValueType.Empty).Select(kv => kv.Key).ToList();
                return used.Count == 0
                    ? new CellRange(0, 0, 0, 0)
                    : new CellRange(0, 0, used.Max(k => k.Item1), used.Max(k => k.Item2));
            }
        }

        // Nothing here edits a sheet, so protection has nothing to guard.
        public void Protect(string password, WorksheetProtectionOptions options)
        {
        }

        internal CellData GetCell(Tuple<int, int> index, bool create)
        {
            if (CellStore.TryGetValue(index, out var cell)) return cell;
            if (!create) return new CellData();
            return CellStore[index] = new CellData();
        }
    }

    public class Cells
    {
        private readonly Worksheet _worksheet;

        internal Cells(Worksheet worksheet) => _worksheet = worksheet;

        public CellSelection this[int rowIndex, int columnIndex] =>
            new CellSelection(_worksheet, new[] {new CellRange(rowIndex, columnIndex, rowIndex, columnIndex)});

        public CellSelection this[IEnumerable<CellRange> cellRanges] => new CellSelection(_worksheet, cellRanges.ToList());
    }

    public class RangePropertyValue<T>
    {
        public RangePropertyValue(T value) => Value = value;

        public T Value { get; }
    }

    /// <summary>The cells of one or more ranges of a worksheet.</summary>
    public class CellSelection
    {
        private readonly Worksheet _worksheet;
        private readonly IList<CellRange> _ranges;

        internal CellSelection(Worksheet worksheet, IList<CellRange> ranges)
        {
            _worksheet = worksheet;
            _ranges = ranges;
        }

        private IEnumerable<Tuple<int, int>> Indexes => _ranges.SelectMany(r => r.Cells());

        /// <summary>
        /// Only the first cell of the first range is read, and a cell that was never set gives a
        /// fresh empty one. Telerik's RangePropertyValue also reports through IsIndeterminate when
        /// the cells differ, which this stub cannot do.
        /// </summary>
        private CellData First => Indexes.FirstOrDefault() is Tuple<int, int> first ? _worksheet.GetCell(first, false) : new CellData();

        /// <summary>Value of the first cell.</summary>
        public RangePropertyValue<ICellValue> GetValue() => new RangePropertyValue<ICellValue>(First.Value);

        /// <summary>
        /// This is internal here, so only the xlsx import can write values, whereas Telerik's
        /// CellSelection.SetValue is public, with overloads for text, numbers, booleans, dates and
        /// ICellValue.
        /// </summary>
        internal void SetValue(ICellValue value)
        {
            foreach (var index in Indexes) _worksheet.GetCell(index, true).Value = value;
        }

        /// <summary>Number format of the first cell.</summary>
        public RangePropertyValue<CellValueFormat> GetFormat() => new RangePropertyValue<CellValueFormat>(First.Format);

        /// <summary>
        /// This is also internal here, unlike Telerik's public SetFormat.
        /// </summary>
        internal void SetFormat(CellValueFormat format)
        {
            foreach (var index in Indexes) _worksheet.GetCell(index, true).Format = format;
        }

        public void SetFill(IFill fill)
        {
            foreach (var index in Indexes) _worksheet.GetCell(index, true).Fill = fill;
        }

        public void ClearFill()
        {
            foreach (var index in Indexes)
                if (_worksheet.CellStore.TryGetValue(index, out var cell)) cell.Fill = null;
        }
    }

    public class Columns
    {
        private readonly Worksheet _worksheet;

        internal Columns(Worksheet worksheet) => _worksheet = worksheet;

        public ColumnSelection this[CellRange cellRange] => new ColumnSelection(_worksheet, cellRange);
    }

    public class ColumnSelection
    {
        private readonly Worksheet _worksheet;
        private readonly CellRange _range;

        internal ColumnSelection(Worksheet worksheet, CellRange range)
        {
            _worksheet = worksheet;
            _range = range;
        }

        /// <summary>Sets each column's width to its longest shown text, in characters.</summary>
        public void AutoFitWidth()
        {
            for (var col = _range.FromIndex.ColumnIndex; col <= _range.ToIndex.ColumnIndex; col++)
            {
                // Each column's width here is the length of its longest shown text, so a
                // 12-character value gives 12, and no font is measured. Telerik measures the drawn
                // text and keeps widths in device-independent pixels.
                _worksheet.ColumnWidths[col] = _worksheet.CellStore
                    .Where(kv => kv.Key.Item2 == col)
                    .Select(kv => (double) kv.Value.Value.GetResultValueAsString(kv.Value.Format).Length)
                    .DefaultIfEmpty(0).Max();
            }
        }
    }

    public enum CellValueType
    {
        Empty,
        Boolean,
        Number,
        Text,
        Error
    }

    public interface ICellValue
    {
        CellValueType ResultValueType { get; }

        /// <summary>The value as the cell shows it under the given number format.</summary>
        string GetResultValueAsString(CellValueFormat format);
    }

    public class EmptyCellValue : ICellValue
    {
        public static EmptyCellValue Instance { get; } = new EmptyCellValue();
        public CellValueType ResultValueType => CellValueType.Empty;
        public string GetResultValueAsString(CellValueFormat format) => string.Empty;
    }

    public class NumberCellValue : ICellValue
    {
        public NumberCellValue(double value) => Value = value;
        public double Value { get; }
        public CellValueType ResultValueType => CellValueType.Number;
        public string GetResultValueAsString(CellValueFormat format) => format.Format(Value);
    }

    public class BooleanCellValue : ICellValue
    {
        public BooleanCellValue(bool value) => Value = value;
        public bool Value { get; }
        public CellValueType ResultValueType => CellValueType.Boolean;
        public string GetResultValueAsString(CellValueFormat format) => Value ? "TRUE" : "FALSE";
    }

    public class TextCellValue : ICellValue
    {
        public TextCellValue(string value) => Value = value;
        public string Value { get; }
        public CellValueType ResultValueType => CellValueType.Text;
        public string GetResultValueAsString(CellValueFormat format) => Value;
    }

    public class ErrorCellValue : ICellValue
    {
        public ErrorCellValue(string value) => Value = value;
        public string Value { get; }
        public CellValueType ResultValueType => CellValueType.Error;
        public string GetResultValueAsString(CellValueFormat format) => Value;
    }

    /// <summary>
    /// A cell's number format code. "General" and codes the .NET custom numeric format understands
    /// (0 # . , % E) format numbers; other codes (dates, colours, text) show the general form.
    /// </summary>
    public class CellValueFormat
    {
        public static CellValueFormat GeneralFormat { get; } = new CellValueFormat("General");

        public CellValueFormat(string formatString) => FormatString = formatString;

        public string FormatString { get; }

        internal string Format(double value)
        {
            var culture = CultureInfo.CurrentCulture;
            // For example, 0.125 under "0.00%" passes the character check, and .NET gives 12.50%
            // in an English culture. A date code such as "yyyy-mm-dd" holds other letters, so a
            // date number is shown as a plain number, where Telerik would show the date.
            if (string.IsNullOrEmpty(FormatString) || FormatString == "General" ||
                FormatString.Any(ch => !"0#.,%E+-;() ".Contains(ch)))
            {
                return value.ToString(culture);
            }

            return value.ToString(FormatString, culture);
        }
    }

    public interface IFill
    {
    }

    public enum PatternType
    {
        None,
        Solid
    }

    public class PatternFill : IFill
    {
        public PatternFill(PatternType patternType, System.Windows.Media.Color patternColor, System.Windows.Media.Color backgroundColor)
        {
            PatternType = patternType;
            PatternColor = patternColor;
            BackgroundColor = backgroundColor;
        }

        public PatternType PatternType { get; }
        public System.Windows.Media.Color PatternColor { get; }
        public System.Windows.Media.Color BackgroundColor { get; }
    }
}
