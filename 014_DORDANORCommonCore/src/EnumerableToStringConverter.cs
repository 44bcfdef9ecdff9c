/*
 * One-way WPF converter that joins a sequence of strings into one display string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace DORDANOR.Common.Core
{
  /// <summary>
  /// Converts a list to a comma delimited string
  /// </summary>
  [ValueConversion(typeof(List<string>), typeof(string))]
  public class EnumerableToStringConverter : IValueConverter
  {
    #region Public Methods and Operators

    /// <inheritdoc/>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // ["a", "b"] becomes "a, b". Null, or any value that is not an IEnumerable<string> (a
      // List<int>, for example), throws ArgumentException.
      return string.Join(", ", value as IEnumerable<string> ?? throw new ArgumentException("value is expected to be IEnumerable"));
    }

    /// <inheritdoc/>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Converting back is not implemented; bindings must be one-way.
      throw new NotImplementedException();
    }

    #endregion
  }
}
