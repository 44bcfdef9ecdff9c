/*
 * Turns a bool meaning "update available" into a button background: gold when true, white
 * otherwise.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace FmuGenerator.Converter
{
    public class UpdateAvailableToButtonBackgroundConverter : IValueConverter
    {
        public UpdateAvailableToButtonBackgroundConverter()
        {
            // Field initializers run before this body, so both brushes exist here. Freezing makes
            // them immutable, so one instance can be shared by every binding.
            _updateAvailableBrush.Freeze();
            _standardBackgroundBrush.Freeze();
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool)
            {
                var v = (bool)value;
                // For example, true returns the gold brush and false returns the white one.
                return v == false ? _standardBackgroundBrush : _updateAvailableBrush;
            }

            // Any non-bool value, including null, gives no brush at all.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The binding is one-way only.
            throw new NotImplementedException();
        }

        private readonly SolidColorBrush _updateAvailableBrush = new SolidColorBrush(Colors.Gold);
        private readonly SolidColorBrush _standardBackgroundBrush = new SolidColorBrush(Colors.White);
    }
}
