/*
 * Builds a VizDocument from a workbook that has already been read and an ExcelFileBinding that
 * names the cells to use. For each table binding it makes one component named after the worksheet
 * and adds a double series read from the reference binding. It then adds one series per data
 * series binding, choosing double, bool or string by the cell value types found in that binding's
 * range. GetValues walks a single-row or single-column range and returns each cell's text with its
 * detected value type. GetValue takes the first of these and is used for name and unit cells.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DORDANOR.VELLELIO.Lab.DataTypes;
using Telerik.Windows.Documents.Spreadsheet.Model;
using VizTypeComponent = DORDANOR.VELLELIO.Lab.DataTypes.VizTypeComponent;

namespace Dordanor.VellelioLab.Io.Excel
{
    public class ExcelDocumentFactory : IExcelDocumentFactory
    {
        /// <summary>
        /// Set by the Unity container when it builds this object; CreateDocument calls it for every
        /// series it creates.
        /// </summary>
        [Unity.Dependency]
        public IDataSeriesFactory DataSeriesFactory;

        public VizDocument CreateDocument(Workbook workbook, ExcelFileBinding fileBinding)
        {
            VizDocument vizDocument = new VizDocument();
            vizDocument.SetDataSource(fileBinding);
            foreach (ExcelTableBinding tableBinding in fileBinding.TableBindings)
            {
                VizTypeComponent component = VizTypeComponent.CreateComponent("EXCEL", tableBinding.Worksheet);
                Worksheet worksheet = workbook.Worksheets[tableBinding.Worksheet];
                VizTypeDouble referenceData = DataSeriesFactory.CreateDoubleSeries(GetValue(worksheet, tableBinding.Reference.NameCell).Item1,
                    GetValue(worksheet, tableBinding.Reference.UnitCell).Item1,
                    GetValues(worksheet, tableBinding.Reference.DataRange).Select(v => ParseDouble(v.Item1)));
                component.AddNode(referenceData);
                vizDocument.AddNode(component);
                // The path has the form componentID\seriesID and is overwritten for each table
                // binding, so with several tables it ends up pointing at the last table's
                // reference series.
                vizDocument.ReferenceValuePath = $"{component.ID}\\{referenceData.ID}";

                foreach (DataSeriesBinding dataSeriesBinding in tableBinding.DataSeries)
                {
                    IList<Tuple<string, CellValueType>> valuesCells = GetValues(worksheet, dataSeriesBinding.DataRange);
                    CellValueType[] cellValueTypes = valuesCells.Select(v => v.Item2).Distinct().ToArray();
                    VizTypeSingle dataSeries;
                    // A range with any numeric cell becomes a double series, and its non-numeric
                    // cells become NaN through ParseDouble; for example, types {Number, Text} give
                    // doubles. Only a range whose cells are all Boolean becomes a bool series.
                    // Anything else, such as Text mixed with Boolean, becomes a string series.
                    if (cellValueTypes.Contains(CellValueType.Number))
                    {
                        IEnumerable<double> data = valuesCells.Select(v => ParseDouble(v.Item1));
                        dataSeries = DataSeriesFactory.CreateDoubleSeries(GetValue(worksheet, dataSeriesBinding.NameCell).Item1,
                            GetValue(worksheet, dataSeriesBinding.UnitCell).Item1, data);
                    }
                    else if (cellValueTypes.All(ct => ct == CellValueType.Boolean))
                    {
                        IEnumerable<bool> data = valuesCells.Select(v => bool.Parse(v.Item1));
                        // Bool and string series take only a name cell; the unit cell is read for
                        // double series alone.
                        dataSeries = DataSeriesFactory.CreateBoolSeries(GetValue(worksheet, dataSeriesBinding.NameCell).Item1, data);
                    }
                    else
                    {
                        IEnumerable<string> data = valuesCells.Select(v => v.Item1);
                        dataSeries = DataSeriesFactory.CreateStringSeries(GetValue(worksheet, dataSeriesBinding.NameCell).Item1, data);
                    }

                    component.AddNode(dataSeries);
                }
            }

            return vizDocument;
        }
        /// <summary>
        /// Turns any text that double.Parse rejects, including null or an empty string, into NaN so
        /// one bad cell does not stop the series; parsing follows the current culture.
        /// </summary>
        private double ParseDouble(string strVal)
        {
            try
            {
                return double.Parse(strVal);
            }
            catch (Exception)
            {
                return double.NaN;
            }
        }

        internal Tuple<string, CellValueType> GetValue(Worksheet worksheet, string range)
        {
            // For an empty range this returns the single empty-string entry from GetValues, so
            // name and unit lookups for an unset cell give an empty string.
            return GetValues(worksheet, range).FirstOrDefault();
        }

        internal IList<Tuple<string, CellValueType>> GetValues(Worksheet worksheet, string range)
        {
            // An unset reference stands for one blank cell with the enum's default type, so
            // callers still receive one value.
            if (string.IsNullOrEmpty(range))
            {
                return new List<Tuple<string, CellValueType>>
                {
                    new Tuple<string, CellValueType>("", default)
                };
            }
            // A single cell such as B2 is treated as the range B2:B2.
            var rangeSplits = range.Split(':');
            string start = rangeSplits[0];
            string end = rangeSplits.Length > 1 ? rangeSplits[1] : rangeSplits[0];

            Telerik.Windows.Documents.Spreadsheet.Utilities.NameConverter.ConvertCellNameToIndex(start, out var rowAbsoluteStart, out var rowStart,
                out var colAbsoluteStart, out var colStart);
            Telerik.Windows.Documents.Spreadsheet.Utilities.NameConverter.ConvertCellNameToIndex(end, out var rowAbsoluteEnd, out var rowEnd,
                out var colAbsoluteEnd, out var colEnd);
            // Only a range that stays in one row or one column is accepted, such as A2:A10 or
            // A2:F2; B2:C5 throws.
            if (rowStart != rowEnd && colStart != colEnd)
            {
                throw new InvalidOperationException("single row or column data range expected");
            }

            var res = new List<Tuple<string, CellValueType>>();
            // Cells are read row by row and then column by column, so the result keeps sheet
            // order; a start after the end yields no cells.
            for (int currentRow = rowStart; currentRow <= rowEnd; currentRow++)
            {
                for (int currentCol = colStart; currentCol <= colEnd; currentCol++)
                {
                    CellSelection cell = worksheet.Cells[currentRow, currentCol];
                    ICellValue cellValue = cell.GetValue().Value;
                    // Numeric values are taken as text under the general format so that the full
                    // value is kept. Other values are taken as the displayed text under the cell's
                    // number format. The detected value type is kept next to it for choosing the
                    // series kind.
                    CellValueFormat valueFormat = cellValue.ResultValueType == CellValueType.Number ? CellValueFormat.GeneralFormat : cell.GetFormat().Value;
                    res.Add(new Tuple<string, CellValueType>(cellValue.GetResultValueAsString(valueFormat), cellValue.ResultValueType));
                }
            }

            return res;
        }
    }
}
