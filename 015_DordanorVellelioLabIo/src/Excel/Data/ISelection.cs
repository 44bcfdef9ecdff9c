using Telerik.Windows.Documents.Spreadsheet.Model;

namespace Dordanor.VellelioLab.Io.Excel.Data
{
    #region ISelection

    /// <summary>
    /// Interface providing methods for accessing selections made in an excel spreadsheet.
    /// </summary>
    public interface ISelection
    {
        /// <summary>
        /// Telerik selection state holding the ranges the user marked in the sheet.
        /// </summary>
        SelectionState SelectionState { get; }

        /// <summary>
        /// Tells whether the selection spans whole rows rather than a cell range.
        /// </summary>
        bool IsRowSelection { get; }
        bool IsColumnSelection { get; }

    }

    #endregion
}
