/*
 * Accepts one full row or column that runs across the stored reference: a column reference needs a
 * single full row, and a row reference needs a single full column.
 */
using System.Globalization;
using System.Windows.Controls;
using Dordanor.VellelioLab.Io.Excel.Data;
using Dordanor.Multilingual;
using Telerik.Windows.Documents.Spreadsheet;
using Telerik.Windows.Documents.Spreadsheet.Model;

namespace Dordanor.VellelioLab.Io.Excel.Validation
{
    public class IdentifierRangeValidationRule : RangeSelectionValidationRuleBase
    {
        public IdentifierRangeValidationRule(IUserSelections userSelections)
            : base(userSelections)
        {
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (!(value is ISelection selection))
            {
                return new ValidationResult(false, Resource.ProvidedValueIsNoSelection);
            }

            // Example: with reference column A, row 1 passes. Column B fails here, and rows 1:2
            // fail at the next check, both with the single-row message.
            if (UserSelections.ReferenceSelection.Selection.IsColumnSelection && !selection.IsRowSelection)
            {
                return new ValidationResult(false, Resource.SelectSingleFullRowOnly);
            }

            // The single-row and single-column checks test the selection itself, not the
            // reference.
            if (selection.IsRowSelection && !SelectionUtil.IsSingleRow(selection))
            {
                return new ValidationResult(false, Resource.SelectSingleFullRowOnly);                
            }

            // Mirrors the column-reference case above.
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
