/*
 * Formats the original value of a single visualization type as a display string after unit
 * conversion. It can be used as a markup extension, as a single-value converter, or as a
 * multi-value converter whose second value picks the step. Both Convert methods return the string
 * form of NaN when no value is available. Only the single-value ConvertBack is implemented; it
 * parses text into a double.
 */
using System;
using System.Text;
using System.Windows.Data;
using DORDANOR.VELLELIO.Lab.DataTypes;
using System.Windows.Markup;

namespace DORDANOR.VELLELIO.Lab.Utilities
{
    [ValueConversion(typeof(VizTypeSingle), typeof(string))]
    public class VizTypeConverter : MarkupExtension, IValueConverter, IMultiValueConverter
    {
        /// <summary>
        /// This is a <see cref="MarkupExtension"/>, thus you can use it this way:
        /// <example>Binding="{Binding Path=pressure, Converter={DORDANOR:VizTypeConverter}, Mode=TwoWay}"</example>
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // the VizType is expected as the first value and the beginStep as the second one

            VizTypeSingle vt = null;

            // No values, or a first value of another type, leaves vt null and leads to the NaN
            // string.
            if (values.Length >= 1 && values[0] is VizTypeSingle)
                vt = values[0] as VizTypeSingle;

            int beginStep = 0;

            if (values.Length >= 2)
                int.TryParse(values[1].ToString(), out beginStep);

            // Example: beginStep 3 needs at least four stored values; with fewer, the NaN string
            // is returned.
            if (vt != null && vt.OrigValue.Count > beginStep)
            {
                // Converts from the stored original unit within the value's unit category, then
                // formats with that category's format.
                double val = UnitManager.Manager.Convert(System.Convert.ToDouble(vt.OrigValue[beginStep]), vt.UnitCategory, vt.OrigUnit);
                return StringFormatter.FormatValue(vt.UnitCategory, val);
            }
            // Double.NaN.ToString() uses the current culture, not the culture passed by the
            // binding.
            return Double.NaN.ToString();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A value of another type throws InvalidCastException, while null passes the cast and
            // yields the NaN string.
            VizTypeSingle vt = (VizTypeSingle)value;

            if (vt != null && vt.OrigValue.Count > 0)
            {
                double val = UnitManager.Manager.Convert(System.Convert.ToDouble(vt.OrigValue[0]), vt.UnitCategory, vt.OrigUnit);
                return StringFormatter.FormatValue(vt.UnitCategory, val);
            }
            return Double.NaN.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double val;
            // Parses with the current thread culture, not the culture parameter. Unparsable or
            // non-string input returns UnsetValue, so the binding transfers no value to the
            // source.
            if (Double.TryParse(value as string, out val))
                return val;

            return System.Windows.DependencyProperty.UnsetValue;
        }

        #endregion
    }
}
