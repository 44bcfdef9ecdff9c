/*
 * Rejects a non-empty string whose extension is not .hdmb in any letter case, so "a.HdMb" passes
 * while "a.txt" or "a" (empty extension) fails; null, empty and non-string values pass unchecked.
 */
using System.Globalization;
using System.IO;
using System.Windows.Controls;

namespace HdmbComparer.Validation
{
    public class IsHdmbFile : LocalizableValidationRule
    {
        public IsHdmbFile() : base("FieldHasToContainHdmbFile")
        {
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (value is string file && !string.IsNullOrEmpty(file) && Path.GetExtension(file).ToUpper() != ".HDMB")
            {
                return new ValidationResult(false, ErrorMessage);
            }

            return ValidationResult.ValidResult;
        }
    }
}
