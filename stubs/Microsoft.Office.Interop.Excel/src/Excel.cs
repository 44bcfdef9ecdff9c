// Stand-in for Microsoft.Office.Interop.Excel (the Excel COM interop assembly, not served here).
// Excel is a host program: these are plain interfaces with only the members 008's ExcelProxy and
// IExportToExcel use; the running Excel application implements them.
namespace Microsoft.Office.Interop.Excel
{
    public interface Workbook
    {
    }

    public interface Worksheet
    {
        /// <summary>Cells of the sheet, indexed [row, column], one-based.</summary>
        Range Cells { get; }

        /// <summary>Range[cell1, cell2]: the rectangle spanned by two corner cells.</summary>
        Range Range { get; }
    }

    public interface Range
    {
        Range this[object index1, object index2] { get; }

        int Row { get; }

        int Column { get; }
    }
}
