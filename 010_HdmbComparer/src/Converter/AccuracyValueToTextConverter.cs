/*
 * Turns an accuracy number into text with the thread's UI culture rather than the binding's
 * culture, and back. Zero, negative and unconvertible values show as empty text, and empty text
 * reads back as 0.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Data;

namespace HdmbComparer.Converter
{
	public class AccuracyValueToTextConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object? parameter, CultureInfo? culture)
		{
			double accuracyValue;
			try
			{
				accuracyValue = System.Convert.ToDouble(value, Thread.CurrentThread.CurrentUICulture);
			}
			catch (Exception)
			{
				return string.Empty;
			}
			// The negated test also catches NaN, because NaN compares false to 0.
			if(!(accuracyValue > 0))
			{
				return string.Empty;
			}
			return System.Convert.ToString(accuracyValue, Thread.CurrentThread.CurrentUICulture);
		}

		public object ConvertBack(object value, Type targetType, object? parameter, CultureInfo? culture)
		{
			if(value is string accuracyTextValue && string.IsNullOrEmpty(accuracyTextValue) is false)
			{
				return double.Parse(accuracyTextValue, Thread.CurrentThread.CurrentUICulture);
			}
			else
			{
				return 0d;
			}
		}
	}
}
