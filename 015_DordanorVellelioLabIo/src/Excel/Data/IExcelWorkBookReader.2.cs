using System.Threading.Tasks;

namespace Dordanor.VellelioLab.Io.Excel.Data
{
    /// <summary>
    /// Loads a workbook asynchronously; a running load can be stopped through CancelAsync.
    /// </summary>
    public interface IExcelWorkbookReader
    {
        /// <summary>
        /// Reads the selected excel workbook by the user
        /// </summary>
        /// <param name="filename">Optional filename to read</param>
        /// <returns>Returns the <see cref="Task"/> for this task.</returns>
        Task ReadWorkbookAsync(string filename);

        /// <summary>
        /// Cancels the loading process of an excel file.
        /// </summary>
        void CancelAsync();
    }
}
