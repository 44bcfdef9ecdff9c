/*
 * Formats a number for display with the thread's UI culture. Null and values that cannot convert
 * to double give empty text, strings pass through unchanged, and converting back is not supported.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Data;

namespace HdmbComparer.Converter
{
	public class NumericValueToTextConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object? parameter, CultureInfo? culture)
		{
			if (value == null)
			{
				return string.Empty;
			}
			// Strings are returned as they are, so text values are never parsed or reformatted.
			if (value is string stringValue)
			{
				return stringValue;
			}
			double doubleValue;
			try
			{
				doubleValue = System.Convert.ToDouble(value, Thread.CurrentThread.CurrentUICulture);
			}
			catch (Exception)
			{
				return string.Empty;
			}
			return System.Convert.ToString(doubleValue, Thread.CurrentThread.CurrentUICulture);
		}

		public object ConvertBack(object value, Type targetType, object? parameter, CultureInfo? culture)
		{
			throw new NotImplementedException();
		}
	}
}
