using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace DORDANOR.VELLELIO.Lab.Utilities
{
    /// <summary>
    /// Converts a (menu) string into a format compatible with WPF: a string containing "_"
    /// gets a leading "_", so its own underscores are displayed instead of marking an access key
    /// </summary>
    [ValueConversion(typeof(object), typeof(String))]
    public class MenuItemTextConverter : IValueConverter
    {
        #region VALUECONVERTER
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is string)
            {
                string result = value as string;
                // Doubling is not done; one leading underscore makes WPF use no access key from
                // the text's own underscores.
                if (result.Contains("_"))
                    result = "_" + result;
                return result;

            }
            // Non-string values, including null, throw rather than show an empty item.
            throw new InvalidOperationException();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
        #endregion
    }
}
