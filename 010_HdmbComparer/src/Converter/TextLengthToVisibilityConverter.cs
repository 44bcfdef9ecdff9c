/*
 * Returns true for a non-empty string and false for null, empty text or any other type. Converting
 * back is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace HdmbComparer.Converter
{
	public class TextLengthToVisibilityConverter : IValueConverter
	{
		public object Convert (object value, Type targetType, object? parameter, CultureInfo? culture)
		{
			if (value is string stringValue && stringValue.Length > 0)
			{
				return true;
			}
			return false;
		}

		public object ConvertBack(object value, Type targetType, object? parameter, CultureInfo? culture)
		{
			throw new NotImplementedException();
		}
	}
}
