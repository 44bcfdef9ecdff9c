/*
 * One-way WPF converter that reads the QuantityType of the QuantityAttribute on a property of the
 * bound object. The property name comes from the ConverterParameter. Problems are not thrown;
 * instead the converter returns the text of an exception as the converted value, so it shows up in
 * the bound target.
 */
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Windows.Data;

namespace DORDANOR.Common.Core
{
  // IValueConverter that retrieves a type from a QuantityAttribute
  public sealed class QuantityAttributeConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (value == null)
      {
        // Binding.DoNothing leaves the target unchanged while the source is null.
        return Binding.DoNothing;
      }

      // Extract the property name from the ConverterParameter of the binding
      string propertyName = parameter as string;
      if (string.IsNullOrEmpty(propertyName))
      {
        // The exception is only built for its ToString text; nothing is thrown.
        return new ArgumentNullException(nameof(parameter)).ToString();
      }

      // Find the property being bound from
      Type type = value.GetType();
      // Only public instance properties are found, so static or non-public ones give the not-found
      // message.
      PropertyInfo pi = type.GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public);

      if (pi == null)
      {
        return new ArgumentOutOfRangeException(nameof(parameter), parameter,
            $"Property \"{propertyName}\" not found in type \"{type.Name}\".").ToString();
      }
      else if (!pi.IsDefined(typeof(QuantityAttribute), true))
      {
        return new ArgumentOutOfRangeException(nameof(parameter), parameter,
            $"Property \"{propertyName}\" of type \"{type.Name}\" has no associated Quantity attribute.").ToString();
      }

      IList attributes = pi.GetCustomAttributes(typeof(QuantityAttribute), true);
      // When several QuantityAttributes are present, only the first returned by
      // GetCustomAttributes is used.
      return((QuantityAttribute)attributes[0]).QuantityType;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Converting back is not supported; bindings must be one-way.
      throw new NotSupportedException();
    }
  }
}
