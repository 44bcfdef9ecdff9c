/*
 * Shows an error reason as localized text. Its string form is used as the key for the resource
 * provider, which Unity injects through the property.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Dordanor.Translation;
using Unity;

namespace HdmbComparer.Converter
{
	public class ErrorReasonToTextConverter : IValueConverter
	{
		[Dependency]
		public ILocalizedResourceProvider ResourceProvider { get; set; }

		public object Convert(object value, Type targetType, object? parameter, CultureInfo? culture)
		{
			return ResourceProvider.GetTranslation(value?.ToString());
		}

		public object ConvertBack(object value, Type targetType, object? parameter, CultureInfo? culture)
		{
			throw new NotImplementedException();
		}
	}
}
