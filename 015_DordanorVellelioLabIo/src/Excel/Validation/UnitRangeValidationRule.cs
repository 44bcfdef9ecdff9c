/*
 * Accepts one full row or column that runs across the stored reference, using the same checks in
 * the same order as the identifier rule.
 */
using System.Globalization;
using System.Windows.Controls;
using Dordanor.VellelioLab.Io.Excel.Data;
using Dordanor.Multilingual;
using Telerik.Windows.Documents.Spreadsheet;

namespace Dordanor.VellelioLab.Io.Excel.Validation
{
    public class UnitRangeValidationRule : RangeSelectionValidationRuleBase
    {
        public UnitRangeValidationRule(IUserSelections userSelections)
            : base(userSelections)
        {
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (!(value is ISelection selection))
            {
                return new ValidationResult(false, Resource.ProvidedValueIsNoSelection);
            }

            // Example: with reference row 1, column D passes. Row 2 passes this check and the
            // next, but fails the orientation check below with the single-column message.
            if (UserSelections.ReferenceSelection.Selection.IsColumnSelection && !selection.IsRowSelection)
            {
                return new ValidationResult(false, Resource.SelectSingleFullRowOnly);
            }

            // Tests the selection alone, whatever the reference is, so several rows are caught
            // before the orientation check runs.
            if (selection.IsRowSelection && !SelectionUtil.IsSingleRow(selection))
            {
                return new ValidationResult(false, Resource.SelectSingleFullRowOnly);
            }

            if (UserSelections.ReferenceSelection.Selection.IsRowSelection && !selection.IsColumnSelection)
            {
                return new ValidationResult(false, Resource.SelectSingleFullColumnOnly);
            }

            if (selection.IsColumnSelection && !SelectionUtil.IsSingleColumn(selection))
            {
                return new ValidationResult(false, Resource.SelectSingleFullColumnOnly);
            }

            return ValidationResult.ValidResult;
        }
    }
}
