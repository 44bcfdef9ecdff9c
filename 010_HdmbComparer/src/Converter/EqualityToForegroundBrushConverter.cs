/*
 * Colours text by a boolean: true gives a black brush and false a red one. Converting back is not
 * supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace HdmbComparer.Converter
{
	public class EqualityToForegroundBrushConverter : IValueConverter
	{
		private readonly SolidColorBrush _blackBrush = Brushes.Black;
		private readonly SolidColorBrush _redBrush = Brushes.Red;
		public EqualityToForegroundBrushConverter()
		{
			_blackBrush.Freeze();
			_redBrush.Freeze();
		}
		
		public object Convert(object value, Type targetType, object? parameter, CultureInfo? culture)
		{
			// A null value converts to false, so it gets the red brush.
			if (System.Convert.ToBoolean(value))
			{
				return _blackBrush;
			}
			else
			{
				return _redBrush;
			}
		}

		public object ConvertBack(object value, Type targetType, object? parameter, CultureInfo? culture)
		{
			throw new NotImplementedException();
		}
	}
}
