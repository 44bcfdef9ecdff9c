/*
 * Looks up the text whose id comes in as the converter parameter on the provider that the binding
 * supplies as its value, and yields null instead of failing.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Dordanor.Translation
{
    public class TranslationConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var resources = (ILocalizedResourceProvider) value;
            var translationKey = (string) parameter;

            // A value that is not a provider throws InvalidCastException before this check.
            if (resources == null || translationKey == null)
                return null;
            try 
            {
                return resources.GetTranslation(translationKey);
            }
            catch (Exception)
            {
                // Wenn eine Binding Exception in der Konsole erscheint nichts tun
                return null;
            } 
            
        }

        /// <summary>
        /// The conversion only runs one way.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
