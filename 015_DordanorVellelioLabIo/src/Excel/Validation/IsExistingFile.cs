using System.Globalization;
using System.IO;
using System.Windows.Controls;
using Dordanor.Multilingual;

namespace Dordanor.VellelioLab.Io.Excel.Validation
{
    /// <summary>
    /// Validates that the value contained in the <see cref="TextBox"/> is an already existing file.
    /// </summary>
    /// <seealso cref="ValidationRule" />
    public class IsExistingFile : ValidationRule
    {
        /// <inheritdoc />
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // Only check if a value was indeed entered else always return valid
            if (value is string stringValue && !string.IsNullOrEmpty(stringValue) && !File.Exists(stringValue))
            {
                return new ValidationResult(false, Resource.FieldHasToContainExistingFile);
            }
            return ValidationResult.ValidResult;
        }
    }
}
