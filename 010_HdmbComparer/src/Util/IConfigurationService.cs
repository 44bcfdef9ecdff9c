/*
 * Reads and writes string configuration values by key, such as a remembered folder.
 */
namespace HdmbComparer.Util
{
    public interface IConfigurationService
    {
        string GetConfigurationValue(string key);

        void SetConfigurationValue(string key, string value);
    }
}
