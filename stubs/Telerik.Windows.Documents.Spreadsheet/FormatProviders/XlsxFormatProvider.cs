// Stand-in for Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx.XlsxFormatProvider:
// Import(Stream) reads an .xlsx workbook (sheets, cell values, number formats) through the
// DocumentFormat.OpenXml package into the stand-in spreadsheet model.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.Utilities;
using Workbook = Telerik.Windows.Documents.Spreadsheet.Model.Workbook;
using Worksheet = Telerik.Windows.Documents.Spreadsheet.Model.Worksheet;

namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx
{
    public class XlsxFormatProvider
    {
        // Number formats built into the xlsx format (ECMA-376 18.8.30) that hold numbers only.
        private static readonly Dictionary<uint, string> BuiltInNumberFormats = new Dictionary<uint, string>
        {
            {1, "0"}, {2, "0.00"}, {3, "#,##0"}, {4, "#,##0.00"}, {9, "0%"}, {10, "0.00%"}, {11, "0.00E+00"}
        };

        public Workbook Import(Stream input)
        {
            var workbook = new Workbook();
            using (var document = SpreadsheetDocument.Open(input, false))
            {
                var workbookPart = document.WorkbookPart;
                var sharedStrings = workbookPart.SharedStringTablePart?.SharedStringTable
                                                .Elements<SharedStringItem>().Select(ReadText).ToList()
                                    ?? new List<string>();
                var formats = ReadFormats(workbookPart.WorkbookStylesPart?.Stylesheet);

                foreach (var sheet in workbookPart.Workbook.Sheets.Elements<Sheet>())
                {
                    var worksheet = workbook.Worksheets.Add(sheet.Name);
                    var part = (WorksheetPart) workbookPart.GetPartById(sheet.Id);
                    foreach (var cell in part.Worksheet.Descendants<Cell>())
                    {
                        ReadCell(cell, worksheet, sharedStrings, formats);
                    }
                }
            }

            return workbook;
        }

        private static void ReadCell(Cell cell, Worksheet worksheet, IList<string> sharedStrings, IList<CellValueFormat> formats)
        {
            // Only stored values are read. A formula cell keeps its last computed result, a cell
            // with no value is skipped along with its style, and fonts, fills, borders and widths
            // are dropped, whereas Telerik's provider imports formulas and full cell styles.
            var text = cell.CellValue?.Text;
            ICellValue value;
            if (cell.DataType?.Value == CellValues.InlineString)
            {
                value = new TextCellValue(cell.InlineString?.InnerText ?? string.Empty);
            }
            else if (text == null)
            {
                return;
            }
            else if (cell.DataType?.Value == CellValues.SharedString)
            {
                value = new TextCellValue(sharedStrings[int.Parse(text, CultureInfo.InvariantCulture)]);
            }
            else if (cell.DataType?.Value == CellValues.Boolean)
            {
                value = new BooleanCellValue(text == "1" || text.ToLowerInvariant() == "true");
            }
            else if (cell.DataType?.Value == CellValues.String)
            {
                value = new TextCellValue(text);
            }
            else if (cell.DataType?.Value == CellValues.Error)
            {
                value = new ErrorCellValue(text);
            }
            else
            {
                value = new NumberCellValue(double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture));
            }

            NameConverter.ConvertCellNameToIndex(cell.CellReference, out _, out var row, out _, out var col);
            var selection = worksheet.Cells[row, col];
            selection.SetValue(value);
            var styleIndex = (int) (cell.StyleIndex?.Value ?? 0);
            if (styleIndex < formats.Count)
            {
                selection.SetFormat(formats[styleIndex]);
            }
        }

        private static string ReadText(SharedStringItem item)
        {
            return item.Text?.Text ?? string.Concat(item.Elements<Run>().Select(run => run.Text?.Text));
        }

        /// <summary>One number format per cell style, in style order.</summary>
        private static IList<CellValueFormat> ReadFormats(Stylesheet stylesheet)
        {
            var custom = stylesheet?.NumberingFormats?.Elements<NumberingFormat>()
                                   .ToDictionary(nf => nf.NumberFormatId.Value, nf => nf.FormatCode.Value)
                         ?? new Dictionary<uint, string>();
            return stylesheet?.CellFormats?.Elements<CellFormat>().Select(cf =>
            {
                var id = cf.NumberFormatId?.Value ?? 0;
                // A built-in id outside the seven in BuiltInNumberFormats, such as the date
                // formats, falls back to General here, whereas Telerik's provider knows every
                // built-in format.
                return custom.TryGetValue(id, out var code) || BuiltInNumberFormats.TryGetValue(id, out code)
                    ? new CellValueFormat(code)
                    : CellValueFormat.GeneralFormat;
            }).ToList() ?? new List<CellValueFormat>();
        }
    }
}
