/*
 * Maps a bound bool to WPF visibility and back, and returns itself as its own markup extension so
 * XAML can use it inline without a resource entry. The two directions are not exact inverses:
 * Hidden converts back to null, not to false.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows;

namespace DORDANOR.VELLELIO.Lab.Utilities
{
    /// <summary>
    /// Converts a <see cref="bool"/> value to a <see cref="Visibility"/>  value using "true" -> "Visible" and "false" -> "Collapsed"; null gives null. 
    /// </summary>
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class BoolToVisibilityConverter : MarkupExtension, IValueConverter
    {
        #region Methods
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The cast throws InvalidCastException when the binding source is neither a bool nor
            // null. A null source yields null rather than Collapsed.
            bool? boolValue = (bool?)value;
            if (boolValue.HasValue)
                return (boolValue.Value == true) ? Visibility.Visible : Visibility.Collapsed;
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Hidden has no bool counterpart, so Hidden and any value outside the three named
            // members return null.
            switch ((Visibility)value)
            {
                case Visibility.Collapsed:
                    return false;
                case Visibility.Hidden:
                    return null;
                case Visibility.Visible:
                    return true;
                default:
                    return null;
            }
        }

        #endregion

        #region MarkupExtension Members
        /// <summary>
        /// Hook to co-create the value instance
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Returning this means each XAML use of the extension syntax works with the instance
            // the parser created for that use.
            return this;
        }
        #endregion
        #endregion
    }
}
