using System.Collections.Generic;
using System.Linq;
using Dordanor.VellelioLab.Io.Excel.Data;
using DORDANOR.VELLELIO.Lab.DataTypes.DataSource;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.Utilities;
using Unity;

namespace Dordanor.VellelioLab.Io.Excel.Converter
{
    /// <summary>
    /// Turns the user's wizard ranges into one excel file binding that holds a single table
    /// binding. That table has one reference series and one data series per value row or column.
    /// </summary>
    public class UserSelectionsToExcelFileBindingConverter : IExcelFileBindingConverter
    {
        [Dependency]
        public IFileBindingFactory FileBindingFactory { get; set; }

        public ExcelFileBinding Convert(IUserSelections userSelections)
        {
            // The result is null when the factory returns something other than an
            // ExcelFileBinding. In that case no table binding is added and null is returned.
            var excelFileBinding = FileBindingFactory.Create(userSelections.ImportFilename) as ExcelFileBinding;

            excelFileBinding?.TableBindings.Add(CreateTableBinding(userSelections));

            return excelFileBinding;
        }

        internal ExcelTableBinding CreateTableBinding(IUserSelections userSelections)
        {
            // The reference selection must hold exactly one range, because Single throws on zero
            // ranges or on several.
            var tableBinding = new ExcelTableBinding(userSelections.WorksheetName)
                {Reference = CreateDataSeriesBinding(userSelections.ReferenceSelection.Selection.SelectionState.SelectedRanges.Single(), userSelections)};

            tableBinding.DataSeries.AddRange(CreateDataSeriesBindings(userSelections));

            return tableBinding;
        }

        internal IEnumerable<DataSeriesBinding> CreateDataSeriesBindings(IUserSelections userSelections)
        {
            var valueRanges = userSelections.ValueSelection.Selection.SelectionState.SelectedRanges;

            // A value range is split into single rows when the reference is a row selection, and
            // into single columns otherwise. Each slice becomes one data series.
            return CreateSeparatedCellRangesByOrientation(valueRanges, userSelections.ReferenceSelection)
                .Select(selectedRange => CreateDataSeriesBinding(selectedRange, userSelections)).ToList();
        }

        internal string GetContentAtIntersection(ISelection userSelection, CellRange selectionToIntersect)
        {
            // Header and unit ranges are optional. A missing selection yields null content instead
            // of throwing.
            if (userSelection?.SelectionState == null)
            {
                return null;
            }
            // The optional header or unit selection must be one contiguous range; Single throws
            // when there are several.
            return GetSingleIntersectedCellName(selectionToIntersect, userSelection.SelectionState.SelectedRanges.Single());
        }

        internal DataSeriesBinding CreateDataSeriesBinding(CellRange selection, IUserSelections userSelections)
        {
            var headerContent = GetContentAtIntersection(userSelections.HeaderSelection.Selection, selection);
            var unitContent = GetContentAtIntersection(userSelections.UnitSelection.Selection, selection);
            // A data selection is required here, and a null selection throws. The data ranges may
            // be several, and they are merged by GetIntersectedRange.
            var dataContent = GetIntersectedRange(selection, userSelections.DataSelection.Selection.SelectionState.SelectedRanges);

            return new DataSeriesBinding(headerContent, unitContent, dataContent);
        }

        internal IEnumerable<CellRange> CreateSeparatedCellRangesByOrientation(
            IEnumerable<CellRange> cellRanges, IValidatableUserSelection referenceSelection)
        {
            var separatedCellRanges = new List<CellRange>();

            foreach (var cellRange in cellRanges)
            {
                if (referenceSelection.Selection.IsRowSelection)
                {
                    // For example, rows 2 to 4 spanning columns B to F give three ranges: B2:F2,
                    // B3:F3 and B4:F4.
                    for (var row = cellRange.FromIndex.RowIndex; row <= cellRange.ToIndex.RowIndex; row++)
                    {
                        separatedCellRanges.Add(new CellRange(row,
                                                              cellRange.FromIndex.ColumnIndex,
                                                              row, cellRange.ToIndex.ColumnIndex));
                    }
                }
                else
                {
                    // Is Column or any case
                    for (int col = cellRange.FromIndex.ColumnIndex; col <= cellRange.ToIndex.ColumnIndex; col++)
                    {
                        separatedCellRanges.Add(new CellRange(cellRange.FromIndex.RowIndex,
                                                              col,
                                                              cellRange.ToIndex.RowIndex, col));
                    }
                }
            }

            return separatedCellRanges;
        }

        /// <summary>
        /// Gets the cell intersection name from <paramref name="selection"/> and <paramref name="intersectionSelection"/>.
        /// Returns <code>null</code>, when <paramref name="selection"/> does not intersect with <paramref name="intersectionSelection"/>.
        /// </summary>
        /// <param name="selection">The upper-left target of intersection.</param>
        /// <param name="intersectionSelection">The lower-right target of intersection.</param>
        /// <returns></returns>
        internal string GetSingleIntersectedCellName(CellRange selection, CellRange intersectionSelection)
        {
            if (!selection.IntersectsWith(intersectionSelection))
            {
                return null;
            }

            var intersectedCellRange = selection.Intersect(intersectionSelection);

            // Only the top-left cell of the overlap is named. With a single-row or single-column
            // slice, this is the one header or unit cell for that series.
            return NameConverter.ConvertCellIndexToName(intersectedCellRange.FromIndex.RowIndex, intersectedCellRange.FromIndex.ColumnIndex);
        }

        /// <summary>
        /// Retrieves the cell range of the overlapping cell ranges of the given <paramref name="selection" />
        /// and <paramref name="intersectionSelection"/>.
        /// The result's cell range starts from the top left with the upper left most cell index and ends at the lower
        /// right cell index. Returns <c>null</c> if <paramref name="selection"/> does not overlap with on of the cell ranges
        /// in <paramref name="intersectionSelection"/>.
        /// </summary>
        /// <param name="selection">The upper-left target of intersection.</param>
        /// <param name="intersectionSelection">Ranges of cells in which the target should intersect.</param>
        /// <returns>A cell range of the overlapping cell ranges. </returns>
        internal string GetIntersectedRange(CellRange selection, IEnumerable<CellRange> intersectionSelection)
        {
            var cellRanges = intersectionSelection.ToList();

            // If none of the data ranges overlaps the slice, the series gets no data range (null).
            if (!cellRanges.Any(sel => sel.IntersectsWith(selection)))
            {
                return null;
            }

            // Only ranges that overlap are intersected. Min and max then give the bounding
            // box of all the pieces, so for example slices C3:C5 and C8:C9 become C3:C9.
            var intersectedCellRanges = cellRanges.Where(el => el.IntersectsWith(selection))
                .Select(el => el.Intersect(selection)).ToList();

            return NameConverter.ConvertCellIndexesToName(
                intersectedCellRanges.Min(el => el.FromIndex.RowIndex),
                intersectedCellRanges.Min(el => el.FromIndex.ColumnIndex),
                intersectedCellRanges.Max(el => el.ToIndex.RowIndex),
                intersectedCellRanges.Max(el => el.ToIndex.ColumnIndex));
        }
    }
}
