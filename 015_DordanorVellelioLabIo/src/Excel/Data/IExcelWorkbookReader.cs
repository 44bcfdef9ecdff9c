using System.Threading.Tasks;

namespace Dordanor.VellelioLab.Io.Excel.Data
{
    /// <summary>
    /// Represents an object which can read an excel file from disk asynchronously and to swallow the contents
    /// into a <see cref="Telerik.Windows.Documents.Spreadsheet.Model.Workbook"/>.
    /// </summary>
    public interface IExcelWorkbookReader
    {
        /// <summary>
        /// Reads the file located at <paramref name="filename"/> asynchronously to the current
        /// caller's thread.
        /// </summary>
        /// <param name="filename">The full path to the file to read.</param>
        /// <remarks>
        /// You have to subscribe to the <see cref="Events.ExcelFileImportCompleted"/> event to get notified about
        /// the import values.
        /// </remarks>
        Task ReadWorkbookAsync(string filename);

        /// <summary>
        /// Tries to cancel the current import of an excel file.
        /// </summary>
        void CancelAsync();
    }
}
