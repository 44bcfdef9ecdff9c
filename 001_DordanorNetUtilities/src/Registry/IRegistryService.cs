/*
 * Contract for reading a registry value with a fallback default and for writing one.
 */
namespace Dordanor.Net.Utilities.Registry
{
    public interface IRegistryService
    {
        object GetRegistryValue(string keyName, string valueName, object defaultValue);
        void SetRegistryValue(string keyName, string valueName, object value);
    }
}
