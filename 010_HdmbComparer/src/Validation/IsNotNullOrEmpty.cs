/*
 * Fails any value that is null, empty or not a string, since the as cast turns a non-string into
 * null; a string of only spaces still passes.
 */
using System.Globalization;
using System.Windows.Controls;

namespace HdmbComparer.Validation
{
    public class IsNotNullOrEmpty : LocalizableValidationRule
    {
        public IsNotNullOrEmpty() : base("FieldHasToContainValue")
        {
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (string.IsNullOrEmpty(value as string))
            {
                return new ValidationResult(false, ErrorMessage);
            }

            return ValidationResult.ValidResult;
        }
    }
}
