/*
 * Rejects a non-empty string that names no existing file, using the error text set through
 * InitializeErrorText. Null, empty and non-string values pass, so pair this rule with
 * IsNotNullOrEmpty when a value is required.
 */
using System.Globalization;
using System.IO;
using System.Windows.Controls;

namespace HdmbComparer.Validation
{
    public class IsExistingFile : LocalizableValidationRule
    {
        public IsExistingFile() : base("FieldHasToContainAnExistingFile")
        {
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (value is string file && !string.IsNullOrEmpty(file) && !File.Exists(file))
            {
                return new ValidationResult(false, ErrorMessage);
            }

            return ValidationResult.ValidResult;
        }
    }
}
