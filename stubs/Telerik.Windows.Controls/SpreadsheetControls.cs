// Stand-in for Telerik UI for WPF's spreadsheet control (RadSpreadsheet) and its worksheet editor
// selection (Telerik.Windows.Controls.Spreadsheet.Worksheets.Selection), with the members that
// 015 DordanorVellelioLabIo's Excel import wizard uses. The control is a plain holder of its
// workbook and selection; it draws no sheet.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls.Spreadsheet.Worksheets;
using Telerik.Windows.Documents.Spreadsheet.Model;

namespace Telerik.Windows.Controls.Spreadsheet.Worksheets
{
    /// <summary>The ranges marked in the active sheet.</summary>
    public class Selection
    {
        // Size of an xlsx sheet: a whole row spans every column, a whole column every row.
        public const int RowCount = 1048576;
        public const int ColumnCount = 16384;

        private readonly List<CellRange> _ranges = new List<CellRange>();

        public void Select(CellRange range, bool clearSelection = true)
        {
            if (clearSelection)
            {
                _ranges.Clear();
            }

            _ranges.Add(range);
        }

        /// <summary>True when every marked range spans whole rows.</summary>
        public bool IsRowSelection => _ranges.Count > 0 &&
                                      _ranges.All(r => r.FromIndex.ColumnIndex == 0 && r.ToIndex.ColumnIndex == ColumnCount - 1);

        /// <summary>True when every marked range spans whole columns.</summary>
        public bool IsColumnSelection => _ranges.Count > 0 &&
                                         _ranges.All(r => r.FromIndex.RowIndex == 0 && r.ToIndex.RowIndex == RowCount - 1);

        public SelectionState CreateSelectionState() => new SelectionState(_ranges);
    }

    public class RadWorksheetEditor
    {
        public Selection Selection { get; } = new Selection();
    }
}

namespace Telerik.Windows.Controls
{
    public class RadSpreadsheet : Control
    {
        public static readonly DependencyProperty WorkbookProperty =
            DependencyProperty.Register(nameof(Workbook), typeof(Workbook), typeof(RadSpreadsheet));

        public Workbook Workbook
        {
            get => (Workbook) GetValue(WorkbookProperty);
            set => SetValue(WorkbookProperty, value);
        }

        public Worksheet ActiveWorksheet => Workbook?.ActiveWorksheet;

        public RadWorksheetEditor ActiveWorksheetEditor { get; } = new RadWorksheetEditor();

        public Brush SelectionFill { get; set; }

        public Brush SelectionStroke { get; set; }

        public double SelectionStrokeThickness { get; set; }
    }
}
