/*
 * Requires the value selection to match the reference's orientation: full columns for a column
 * reference and full rows for a row reference, in any count.
 */
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using Dordanor.VellelioLab.Io.Excel.Data;
using Dordanor.Multilingual;
using Telerik.Windows.Documents.Spreadsheet;

namespace Dordanor.VellelioLab.Io.Excel.Validation
{
    public class ValueRangeValidationRule : RangeSelectionValidationRuleBase
    {
        public ValueRangeValidationRule(IUserSelections userSelections)
            : base(userSelections)
        {
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (!(value is ISelection selection))
            {
                return new ValidationResult(false, Resource.ProvidedValueIsNoSelection);
            }

            // Example: with reference column A, columns B:E pass and rows 2:3 fail. If the
            // reference is neither a row nor a column, any selection passes.
            if (UserSelections.ReferenceSelection.Selection.IsColumnSelection && !selection.IsColumnSelection)
            {
                return new ValidationResult(false, Resource.SelectFullColumnsOnly);
            }
            if (UserSelections.ReferenceSelection.Selection.IsRowSelection && !selection.IsRowSelection)
            {
                return new ValidationResult(false, Resource.SelectFullRowsOnly);
            }

            return ValidationResult.ValidResult;
        }
    }
}
