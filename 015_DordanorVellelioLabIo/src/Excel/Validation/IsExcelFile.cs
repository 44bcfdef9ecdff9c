using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using Dordanor.Multilingual;
// ReSharper disable CommentTypo

namespace Dordanor.VellelioLab.Io.Excel.Validation
{
    /// <summary>
    /// Validates that the value contained in the <see cref="TextBox"/> containing the excel file
    /// has an excel file extension.
    /// </summary>
    /// <seealso cref="ValidationRule" />
    public class IsExcelFile : ValidationRule
    {
        private readonly List<string> _allowedExtensions;

        public IsExcelFile()
        {
            // The allowed list comes from a semicolon-separated resource. Entries must be
            // lowercase and keep their leading dot to match GetExtension.
            _allowedExtensions = Resource.ExcelDataFileFileExt.Split(';').ToList();
        }
        /// <inheritdoc />
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // Only check if a value was indeed entered else always return valid
            if (value is string stringValue && !string.IsNullOrEmpty(stringValue))
            {
                // Comparison is case-insensitive only on the file side. For example, "Data.XLSX"
                // becomes ".xlsx".
                var fileExt = Path.GetExtension(stringValue).ToLower();
                if (!_allowedExtensions.Contains(fileExt))
                    return new ValidationResult(false, Resource.FieldHasToContainExcelFile);
            }
            return ValidationResult.ValidResult;
        }
    }
}
