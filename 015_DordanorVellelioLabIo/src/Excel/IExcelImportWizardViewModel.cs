using System.Windows.Input;
using Telerik.Windows.Documents.Spreadsheet.Model;

namespace Dordanor.VellelioLab.Io.Excel
{
    /// <summary>
    /// Exposes the file name, the loaded workbook and the commands for the wizard's file selection
    /// page, so that view code can bind to them.
    /// </summary>
    public interface IExcelImportWizardViewModel
    {
        /// <summary>
        /// Gets or sets the name of the excel file to import.
        /// </summary>
        string ImportFileName { get; set; }

        /// <summary>
        /// Gets or sets the excel <see cref="Workbook"/> object which represents the opened excel file.
        /// </summary>
        Workbook Workbook { get; set; }

        /// <summary>
        /// Gets the command used to load excel file data.
        /// </summary>
        ICommand LoadExcelDataCommand { get; }

        /// <summary>
        /// Gets the command to select an excel file.
        /// </summary>
        ICommand SelectExcelFileCommand { get; }
    }
}
