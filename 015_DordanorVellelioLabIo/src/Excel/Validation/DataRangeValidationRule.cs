/*
 * Checks a data selection against the stored reference selection: it must run across the
 * reference, as full rows for a column reference and full columns for a row reference.
 */
using System.Globalization;
using System.Windows.Controls;
using Dordanor.VellelioLab.Io.Excel.Data;
using Dordanor.Multilingual;
using Telerik.Windows.Documents.Spreadsheet;

namespace Dordanor.VellelioLab.Io.Excel.Validation
{
    public class DataRangeValidationRule : RangeSelectionValidationRuleBase
    {
        public DataRangeValidationRule(IUserSelections userSelections)
            : base(userSelections)
        {
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (!(value is ISelection selection))
            {
                return new ValidationResult(false, Resource.ProvidedValueIsNoSelection);
            }

            // Example: with reference column A, rows 2 to 10 pass and columns B:C fail. Any number
            // of rows or columns is allowed.
            if (UserSelections.ReferenceSelection.Selection.IsColumnSelection && !selection.IsRowSelection)
            {
                return new ValidationResult(false, Resource.SelectFullRowsOnly);
            }
            if (UserSelections.ReferenceSelection.Selection.IsRowSelection && !selection.IsColumnSelection)
            {
                return new ValidationResult(false, Resource.SelectFullColumnsOnly);
            }

            return ValidationResult.ValidResult;
        }
    }
}
