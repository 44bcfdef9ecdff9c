/*
 * Maps a bool to a button background: true gives gold and false gives white. Any other value,
 * including null, gives null, and converting back throws NotSupportedException.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace HdmbComparer.Converter
{
    public class UpdateAvailableToButtonBackgroundConverter : IValueConverter
    {
        private readonly SolidColorBrush _updateAvailableBrush = Brushes.Gold;

        private readonly SolidColorBrush _standardBackgroundBrush = Brushes.White;

        public UpdateAvailableToButtonBackgroundConverter()
        {
            // Frozen brushes are read-only and can be used from any thread, so the same two
            // instances are returned on every call.
            _updateAvailableBrush.Freeze();
            _standardBackgroundBrush.Freeze();
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool boolValue)
            {
                if (!boolValue)
                {
                    return _standardBackgroundBrush;
                }
                return _updateAvailableBrush;
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
