using DORDANOR.VELLELIO.Lab.DataTypes;
using DORDANOR.VELLELIO.Lab.DataTypes.DataSource;
using Telerik.Windows.Documents.Spreadsheet.Model;

namespace Dordanor.VellelioLab.Io.Excel
{
    /// <summary>
    /// Builds the document from a workbook that has already been read; the file binding decides
    /// which sheets and ranges become table bindings.
    /// </summary>
    public interface IExcelDocumentFactory
    {
        /// <summary>
        /// Generates a <see cref="VizDocument"/> from an  excel <see cref="Workbook"/> object
        /// by using the <see cref="ExcelFileBinding"/> to retrieve additional information.
        /// </summary>
        /// <param name="workbook">The excel <see cref="Workbook"/> object to convert.</param>
        /// <param name="fileBinding">
        /// The <see cref="ExcelFileBinding"/> which governs which excel items have to be imported
        /// and where to find them.
        /// </param>
        /// <returns>The generated <see cref="VizDocument"/> conatining all table bindings.</returns>
        VizDocument CreateDocument(Workbook workbook, ExcelFileBinding fileBinding);
    }
}
