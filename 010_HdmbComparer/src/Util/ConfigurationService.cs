/*
 * Reads configuration values from the application settings, with values set at run time taking
 * precedence. Changed values live only in this instance's memory and are not written to the file.
 */
using System.Collections.Generic;
using System.Configuration;

namespace HdmbComparer.Util
{
	public class ConfigurationService : IConfigurationService
	{
		// ConfigurationManager.AppSettings is read-only, so changed values are held here.
		private readonly Dictionary<string, string> _changedValues = new Dictionary<string, string>();

		public string? GetConfigurationValue(string key)
		{
			// A key found in neither place yields null.
			return _changedValues.TryGetValue(key, out var value) ? value : ConfigurationManager.AppSettings[key];
		}

		public void SetConfigurationValue(string key, string value)
		{
			_changedValues[key] = value;
		}
	}
}
