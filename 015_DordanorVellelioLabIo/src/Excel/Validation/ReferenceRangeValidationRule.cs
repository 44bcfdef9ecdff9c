/*
 * Accepts exactly one full row or one full column; a partial block, or several rows or columns,
 * fails with a matching message.
 */
using System.Globalization;
using System.Windows.Controls;
using Dordanor.VellelioLab.Io.Excel.Data;
using Dordanor.Multilingual;
using Telerik.Windows.Documents.Spreadsheet;
using Telerik.Windows.Documents.Spreadsheet.Model;

namespace Dordanor.VellelioLab.Io.Excel.Validation
{
    public class ReferenceRangeValidationRule : RangeSelectionValidationRuleBase
    {
        public ReferenceRangeValidationRule(IUserSelections userSelections)
            : base(userSelections)
        {
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (!(value is ISelection selection))
            {
                return new ValidationResult(false, Resource.ProvidedValueIsNoSelection);
            }

            // A block such as B2:C5 is neither a row nor a column selection and fails here.
            if (!selection.IsRowSelection && !selection.IsColumnSelection)
            {
                return new ValidationResult(false, Resource.SelectSingleFullRowOrColumnOnly);
            }

            // Example: row 3 passes. Rows 3:4 fail with the single-row message, and columns C:D
            // fail below with the single-column message.
            if (selection.IsRowSelection && !SelectionUtil.IsSingleRow(selection))
            {
                return new ValidationResult(false, Resource.SelectSingleFullRowOnly);
            }

            if (selection.IsColumnSelection && !SelectionUtil.IsSingleColumn(selection))
            {
                return new ValidationResult(false, Resource.SelectSingleFullColumnOnly);
            }

            // A selection flagged as both a row and a column must pass both single checks.
            return ValidationResult.ValidResult;
        }
    }
}
