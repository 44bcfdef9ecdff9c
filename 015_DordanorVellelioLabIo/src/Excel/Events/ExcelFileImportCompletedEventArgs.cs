using Telerik.Windows.Documents.Spreadsheet.Model;

namespace Dordanor.VellelioLab.Io.Excel.Events
{
    /// <summary>
    /// Carries the workbook to subscribers of ExcelFileImportCompleted. A null workbook accompanies
    /// Cancelled being true.
    /// </summary>
    public class ExcelFileImportCompletedEventArgs
    {
        /// <summary>
        /// Gets or sets a value indicating whether the excel import got cancelled.
        /// </summary>
        public bool Cancelled { get; set; }

        /// <summary>
        /// Gets or sets the imported <see cref="Workbook"/>. This value is <c>null</c> if the <see cref="Cancelled"/>
        /// value is <c>true</c>.
        /// </summary>
        public Workbook Workbook { get; set; }
    }
}
