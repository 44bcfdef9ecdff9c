/*
 * Highlights the current wizard page in one-way WPF bindings. It returns SemiBold when the bound
 * int equals the index given as the string parameter, and Normal otherwise.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Dordanor.VellelioLab.Io.Excel.Converter
{
    public class SelectedPageToFontWeightConverter : IValueConverter
    {
        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A non-string parameter becomes null through the as-cast, and TryParse rejects null,
            // so the fallback Normal is returned.
            if (value is int intValue)
            {
                // TryParse from parameter to int
                if (int.TryParse(parameter as string, out var parameterIndex))
                {
                    return intValue == parameterIndex ? FontWeights.SemiBold : FontWeights.Normal;
                }
            }

            return FontWeights.Normal;
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only one-way use is supported, so any attempt to convert back throws here.
            throw new NotSupportedException();
        }
    }
}
