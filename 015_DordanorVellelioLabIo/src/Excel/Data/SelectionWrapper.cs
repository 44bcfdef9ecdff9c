using Telerik.Windows.Controls.Spreadsheet.Worksheets;
using Telerik.Windows.Documents.Spreadsheet.Model;

namespace Dordanor.VellelioLab.Io.Excel.Data
{
    /// <summary>
    /// Implementation of an <see cref="ISelection"/> which wrapps a excel <see cref="Selection"/> of 
    /// the telerik spread sheet engine.
    /// </summary>
    public class SelectionWrapper : ISelection
    {
        /// <summary>
        /// The selection state is captured at construction, so later changes to the spreadsheet
        /// selection do not alter this wrapper.
        /// </summary>
        public SelectionWrapper(Selection selection)
        {
            SelectionState = selection.CreateSelectionState();
            IsRowSelection = selection.IsRowSelection;
            IsColumnSelection = selection.IsColumnSelection;
        }

        /// <inheritdoc />
        public SelectionState SelectionState { get; }

        /// <inheritdoc />
        public bool IsRowSelection { get; }

        /// <inheritdoc />
        public bool IsColumnSelection { get; }
    }
}
