/*
 * Pairs a validation rule, fixed at construction, with a selection that stays null until
 * UserSelections stores a range that passed that rule.
 */
using Dordanor.VellelioLab.Io.Excel.Validation;

namespace Dordanor.VellelioLab.Io.Excel.Data
{
    public class ValidatableUserSelection : IValidatableUserSelection
    {
        /// <inheritdoc />
        public RangeSelectionValidationRuleBase RangeValidationRule { get; }

        public ValidatableUserSelection(RangeSelectionValidationRuleBase rangeValidationRule)
        {
            RangeValidationRule = rangeValidationRule;
        }

        /// <inheritdoc />
        public ISelection Selection { get; set; }
    }
}
