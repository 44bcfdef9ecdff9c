using Dordanor.VellelioLab.Io.Excel.Validation;

namespace Dordanor.VellelioLab.Io.Excel.Data
{
    #region IUserSelections interface

    public interface IUserSelections
    {
        string ImportFilename { get; set; }
        string WorksheetName { get; set; }

        /// <summary>
        /// Stores the selection at the given index for the named worksheet; on rejection it returns
        /// false and gives the reason in errorText.
        /// </summary>
        bool StoreSelection(
            int index,
            ISelection selection,
            string worksheetName,
            out string errorText);

        /// <summary>
        /// Returns the selection stored under the same index used by StoreSelection.
        /// </summary>
        ISelection this[int index] { get; }

        /// <summary>
        /// Selection if reference formulas are used
        /// </summary>
        IValidatableUserSelection ReferenceSelection { get; }

        /// <summary>
        /// Selection if reference values are used
        /// </summary>
        IValidatableUserSelection ValueSelection { get; }

        /// <summary>
        /// Each range has its own validation rule that checks the selection assigned to it.
        /// </summary>
        IValidatableUserSelection DataSelection { get; }
        IValidatableUserSelection HeaderSelection { get; }
        IValidatableUserSelection UnitSelection { get; }

    }

    /// <summary>
    /// Interface for validation rules around a selection.
    /// </summary>
    public interface IValidatableUserSelection
    {
        /// <summary>
        /// Range the user marked; RangeValidationRule decides whether it is accepted.
        /// </summary>
        ISelection Selection { get; set; }
        RangeSelectionValidationRuleBase RangeValidationRule { get; }
    }

    #endregion
}
