/*
 * Reads values and subkey names under HKEY_CURRENT_USER, reporting success as a bool, with any
 * exception caught and turned into false.
 */
using System;
using Microsoft.Win32;

namespace Visualizer.ConfigReader
{
    public class RegistryReader
    {
        public static bool GetValue(string path, string key, out string valueStr) {
            // valueStr is an empty string on every failure path.
            valueStr="";
			bool success=false;
            try {
                RegistryKey subKey = Registry.CurrentUser.OpenSubKey(path);
                if (subKey != null)
                {
                    Object value = subKey.GetValue(key);
                    if (value != null)
					{
						valueStr = value.ToString();
						success=true;
					}
                }
            }
            catch (Exception) { success=false; }
            return success;
        }
		
		
		public static bool GetSubKeys(string path, out string[] keys)
		{
			keys=null;
			bool success=false;
			try {
				// A missing key makes OpenSubKey return null, so GetSubKeyNames throws and the
				// catch returns false with keys still null.
				RegistryKey key = Registry.CurrentUser.OpenSubKey(path);
				keys = key.GetSubKeyNames();
				// A key with no subkeys counts as failure, though keys then holds an empty array.
				success = keys!=null && keys.Length!=0;
			}
			catch (Exception){ success=false; }
			return success;
		}
    }
}
