using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Dordanor.Multilingual;

namespace HdmbComparer.Converter
{
    /// <summary>
    /// Converts a unit category from a string to a localized name.
    /// </summary>
    public class UnitCategoryIdToTranslationConverter : IValueConverter
    {
        /// <summary>
        /// Converts a simple string or an enumeration of strings to the localized display name which is determined
        /// by the unit category id.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="targetType">The target type of the conversion.</param>
        /// <param name="parameter">The converter parameter.</param>
        /// <param name="culture">The target culture.</param>
        /// <returns>The converted value.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The converter parameter and target type are ignored; the culture passed by the
            // binding selects the resource language.
            return Convert(value, UnitCategoryToDisplayName, culture);
        }

        /// <summary>
        /// Converts a string or an enumeration of strings using a given action.
        /// </summary>
        /// <param name="value">The string value or the enumeration of string values.</param>
        /// <param name="convertAction">The action to convert a single string value.</param>
        /// <param name="culture">The state of this culture will be referenced.</param>
        /// <returns>The converted unit category display name.</returns>
        private object Convert(object value, Func<string, CultureInfo, string> convertAction, CultureInfo culture)
        {
            //Convert simple string value.
            if (value is string)
            {
                // A null string is not matched here because "is string" is false for null, so null
                // falls through to the final null return.
                return convertAction(value as string, culture);
            }

            //Convert enumeration of string values.
            if (value is IEnumerable<string> inputValues)
            {
                // Materialising once means a lazy source is enumerated a single time; the list
                // capacity is taken from the copy.
                var items = inputValues.ToList();
                var convertedCategories = new List<string>(items.Count());
                foreach (var item in items)
                {
                    convertedCategories.Add(convertAction(item, culture));
                }
                return convertedCategories;
            }

            // Any other type, including null, yields null rather than throwing, so the binding
            // shows nothing.
            return null;
        }

        /// <summary>
        /// Converts a unit category id to the unit category display name.
        /// </summary>
        /// <param name="unitCategoryId">The unit category id which will be converted.</param>
        /// <param name="culture">The state of this culture will be referenced.</param>
        /// <returns>The corresponding unit category display name.</returns>
        private string UnitCategoryToDisplayName(string unitCategoryId, CultureInfo culture)
        {
            // An id with no resource entry is shown as the id itself, so unknown categories stay
            // visible instead of turning empty.
            return Resource.ResourceManager.GetString(unitCategoryId, culture ?? CultureInfo.CurrentUICulture) ?? unitCategoryId;
        }

        /// <summary>
        /// Converts a unit category display name to the unit category id.
        /// </summary>
        /// <param name="displayName">The unit category display name which will be converted.</param>
        /// <param name="culture">The state of this culture will be referenced.</param>
        /// <returns>The corresponding unit category id.</returns>
        private string DisplayNameToUnitCategory(string displayName, CultureInfo culture)
        {
            // This is a reverse lookup over the whole resource set and returns the first key whose
            // text matches; if two ids share one translation the result depends on set order. An
            // unmatched name is passed back unchanged.
            return Resource.ResourceManager.GetResourceSet(culture ?? Resource.Culture, true, true).OfType<DictionaryEntry>()
                           .FirstOrDefault(e => e.Value?.ToString() == displayName).Key?.ToString() ?? displayName;
        }

        /// <summary>
        /// Converts a display name or an enumeration of display names back to the unit category ids.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns>The converted value.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Uses the same string-or-list dispatch as Convert, so a list of display names comes
            // back as a list of ids.
            return Convert(value, DisplayNameToUnitCategory, culture);
        }
    }
}
