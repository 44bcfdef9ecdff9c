/*
 * Returns the logical negation of a bool in both directions, because negation undoes itself. Any
 * value that is not a bool, such as null or a string, passes through unchanged.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace DORDANOR.VELLELIO.Lab.Utilities
{
    /// <summary>
    /// Inverts the bool passed
    /// </summary>
    [ValueConversion(typeof(bool), typeof(bool))]
    public class BoolToOppositeBoolConverter : IValueConverter
    {
        public Object Convert(Object value, Type targetType,
                              Object parameter, CultureInfo culture)
        {
            if (value is bool)
                return !((bool)value);
            return value;
        }

        public Object ConvertBack(Object value, Type targetType,
                                  Object parameter, CultureInfo culture)
        {
            if (value is bool)
                return !((bool)value);
            return value;
        }
    }
}
