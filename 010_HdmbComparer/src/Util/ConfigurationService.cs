using System.Configuration;

namespace HdmbComparer.Util
{
	public class ConfigurationService : IConfigurationService
	{
		/// <summary>
		/// Returns null when the key is absent.
		/// </summary>
		public string? GetConfigurationValue(string key)
		{
			return ConfigurationManager.AppSettings[key];
		}

		/// <summary>
		/// Changes only the in-memory settings; nothing is saved to the file here.
		/// </summary>
		public void SetConfigurationValue(string key, string value)
		{
			ConfigurationManager.AppSettings[key] = value;
		}
	}
}
