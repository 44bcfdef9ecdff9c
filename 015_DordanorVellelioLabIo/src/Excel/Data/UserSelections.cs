/*
 * Holds the ranges a user picks in the import wizard, with one slot per wizard page index. Each
 * range is validated before it is stored. Every slot pairs a validation rule with its stored
 * selection, and the rules receive this object so they can check a new range against the others
 * already stored.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using Dordanor.VellelioLab.Io.Excel.Validation;
using Dordanor.Multilingual;

namespace Dordanor.VellelioLab.Io.Excel.Data
{
    public class UserSelections : IUserSelections
    {
        private readonly IList<IValidatableUserSelection> _validatableUserSelections;

        public UserSelections()
        {
            // Slot order matches the page indices: 1 reference, 2 value, 3 data, 4 header via the
            // identifier rule, and 5 unit. Index 0 stays null, so StoreSelection and the indexer
            // expect indices 1 to 5.
            _validatableUserSelections = new List<IValidatableUserSelection>
            {
                null, // no range for file is possible
                new ValidatableUserSelection(new ReferenceRangeValidationRule(this)),
                new ValidatableUserSelection(new ValueRangeValidationRule(this)),
                new ValidatableUserSelection(new DataRangeValidationRule(this)),
                new ValidatableUserSelection(new IdentifierRangeValidationRule(this)),
                new ValidatableUserSelection(new UnitRangeValidationRule(this))
            };
        }

        /// <inheritdoc />
        public bool StoreSelection(int index, ISelection selection, string worksheetName, out string errorText)
        {
            errorText = string.Empty;

            // Check if worksheet is still the same
            if (!string.IsNullOrEmpty(WorksheetName) && WorksheetName != worksheetName)
            {
                // The check applies only once WorksheetName is non-empty, and StoreSelection never
                // sets it itself. For example, with WorksheetName "Sheet1", a range from "Sheet2"
                // is rejected and nothing is stored.
                errorText = Resource.MakeAllSelectionsOnSameWorksheet;
                return false;
            }

            var validatableSelection = _validatableUserSelections[index];

            // Retrieve Validation
            ValidationResult validationResult =
                validatableSelection.RangeValidationRule.Validate(selection, CultureInfo.CurrentUICulture);

            if (!validationResult.IsValid)
            {
                // On failure the earlier selection in the slot is kept, and the error text comes
                // from the rule's ErrorContent.
                errorText = validationResult.ErrorContent.ToString();
                return false;
            }

            validatableSelection.Selection = selection;
            return true;
        }

        #region IUserSelections

        /// <inheritdoc />
        [IndexerName("RangeSelectionItem")]
        public ISelection this[int index] => _validatableUserSelections[index].Selection;
        /// <summary>
        /// Explicit interface member that forwards to the indexer, whose compiled name IndexerName
        /// sets to RangeSelectionItem instead of Item.
        /// </summary>
        ISelection IUserSelections.this[int index] => this[index];

        /// <inheritdoc />
        public IValidatableUserSelection ReferenceSelection => _validatableUserSelections[1];

        /// <inheritdoc />
        public IValidatableUserSelection ValueSelection => _validatableUserSelections[2];

        /// <inheritdoc />
        public IValidatableUserSelection DataSelection => _validatableUserSelections[3];

        /// <inheritdoc />
        public IValidatableUserSelection HeaderSelection => _validatableUserSelections[4];

        /// <inheritdoc />
        public IValidatableUserSelection UnitSelection => _validatableUserSelections[5];

        /// <inheritdoc />
        public string ImportFilename { get; set; }

        /// <inheritdoc />
        public string WorksheetName { get; set; }

        #endregion
    }
}
