/*
 * Implements IRegistryService by forwarding to the static Registry.GetValue and SetValue, where
 * keyName begins with a root key name such as HKEY_CURRENT_USER.
 */
using Microsoft.Win32;

namespace Dordanor.Net.Utilities.Registry
{
    public class RegistryService : IRegistryService
    {
        public object GetRegistryValue(string keyName, string valueName, object defaultValue)
        {
            return global::Microsoft.Win32.Registry.GetValue(keyName, valueName, defaultValue);
        }

        public void SetRegistryValue(string keyName, string valueName, object value)
        {
            global::Microsoft.Win32.Registry.SetValue(keyName, valueName, value);
        }
    }
}
