/*
 * Binding rule that rejects a file name already held by VizPersistentData.Data and names the file
 * in the message. Null, empty and non-string values pass without the lookup.
 */
using System.Globalization;
using System.Windows.Controls;
using Dordanor.Multilingual;

namespace Dordanor.VellelioLab.Io.Excel.Validation
{
    public class IsDocumentAlreadyLoaded : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            var data = value as string;
            if (!string.IsNullOrEmpty(data))
             {
                 if (DORDANOR.VELLELIO.Lab.DataTypes.VizPersistentData.Data.ContainsFile(data))
                 {
                     return new ValidationResult(false, string.Format(Resource.FileAlreadyInProjectFromat, data));
                 }
             }
             return ValidationResult.ValidResult;
        }
    }
}
