using System.Globalization;
using System.Windows.Controls;
using Dordanor.Multilingual;

namespace Dordanor.VellelioLab.Io.Excel.Validation
{
    /// <summary>
    /// Validates that the value contained in the <see cref="TextBox"/> is not empty or <pre>null</pre>.
    /// </summary>
    /// <seealso cref="ValidationRule" />
    public class IsNotNullOrEmpty : ValidationRule
    {
        /// <inheritdoc />
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // A value that is not a string counts as empty, so it fails as well.
            if (string.IsNullOrEmpty(value as string))
            {
                return new ValidationResult(false, Resource.FieldMustNotBeEmpty);
            }
            return ValidationResult.ValidResult;
        }
    }
}
