/*
 * Maps a wizard page index to a tab background for one-way WPF bindings. The page whose index
 * matches the binding parameter gets White, and every other page or unusable input gets AliceBlue.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Dordanor.VellelioLab.Io.Excel.Converter
{
    public class SelectedPageToBackgroundConverter : IValueConverter
    {
        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is int intValue)
            {
                // TryParse from parameter to int
                if (int.TryParse(parameter as string, out var parameterIndex))
                {
                    // Example: value 2 with parameter "2" gives White, while the same value with
                    // parameter "3" gives AliceBlue.
                    return intValue != parameterIndex ? Brushes.AliceBlue : Brushes.White;
                }
            }

            return Brushes.AliceBlue;
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only one-way bindings are supported; converting back always throws.
            throw new NotSupportedException();
        }
    }
}
