using System.Globalization;
using System.Windows.Controls;
using Dordanor.VellelioLab.Io.Excel.Data;

namespace Dordanor.VellelioLab.Io.Excel.Validation
{
    /*
        base class for RangeSelectionValidationRules,
        keeps track of current UserSelections and thus is
        used to validate current ISelection against
        the selections taken before in the workflow
    */
    public abstract class RangeSelectionValidationRuleBase : ValidationRule
    {
        /// <summary>
        /// The choices made on earlier pages, against which later pages are validated. The
        /// reference selection is read by every derived rule.
        /// </summary>
        protected readonly IUserSelections UserSelections;

        protected RangeSelectionValidationRuleBase(IUserSelections userSelections)
        {
            UserSelections = userSelections;
        }

        public abstract override ValidationResult Validate(object value, CultureInfo cultureInfo);
    }
}
