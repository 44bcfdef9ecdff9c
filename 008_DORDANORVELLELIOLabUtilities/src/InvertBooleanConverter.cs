/*
 * Two-way converter that negates a bool for bindings, exposed as its own markup extension. Both
 * directions run the same logic, chosen by the target type. A plain bool is negated directly, a
 * nullable bool is negated with null kept as null, and any other target type throws.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;

namespace DORDANOR.VELLELIO.Lab.Utilities
{
    /// <summary>
    /// This <see cref="MarkupExtension"/> inverts a bool value.
    /// For more details, see the <see cref="IValueConverter"/> documentation.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(bool))]
    public class InvertBooleanConverter : MarkupExtension, IValueConverter
    {
        #region Methods
        #region IValueConverter Members

        /// <param name="targetType">must be bool or <see cref="Nullable{Bool}"/></param>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // With a plain bool target, a null or non-bool value throws on the unboxing cast.
            if (targetType == typeof(bool))
                return !((bool)value);

            if (targetType == typeof(bool?))
            {
                if (value == null)
                    return null;

                // val == true sends true to false. Null has already returned above, so the else
                // branch only ever sees false.
                bool? val = (bool?)value;

                if (val == true)
                    return false;
                else
                    return true;

            }
            // Any other target type, such as object or Visibility, fails here instead of being
            // converted.
            throw new InvalidOperationException("The target must be a boolean");
        }

        /// <param name="targetType">must be bool or <see cref="Nullable{Bool}"/></param>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Mirrors Convert, so converting back a converted value returns the original true or
            // false, and null on nullable targets.
            if (targetType == typeof(bool))
                return !((bool)value);

            if (targetType == typeof(bool?))
            {
                if (value == null)
                    return null;

                bool? val = (bool?)value;

                if (val == true)
                    return false;
                else
                    return true;
            }

            throw new InvalidOperationException("The target must be a boolean");
        }
        #endregion
        #region MarkupExtension Members
        /// <summary>
        /// Hook to co-create this very instance
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Returning itself lets XAML write the converter inline as a markup extension instead
            // of declaring a resource.
            return this;
        }
        #endregion
        #endregion
    }
}
