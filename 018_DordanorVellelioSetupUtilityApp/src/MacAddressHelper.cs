/*
 * Lists the machine's Ethernet adapters as a map from dash-separated MAC address to adapter
 * description, which the main window shows and copies. Adapters of other types, such as wireless
 * ones, are skipped.
 */
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;

namespace Dordanor.Vellelio.SetupUtilityApp
{
    public class MacAddressHelper
    {
        public static Dictionary<string, string> GetMacAddresses()
        {
            var dictionary = new Dictionary<string, string>();
            var nice = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface adapter in nice)
            {
                if (adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                {
                    PhysicalAddress address = adapter.GetPhysicalAddress();

                    // PhysicalAddress.ToString gives twelve hex digits with no separators, and the
                    // six two-character groups are rejoined with dashes. For example, 001122AABBCC
                    // becomes 00-11-22-AA-BB-CC.
                    string pattern = "(.{2})(.{2})(.{2})(.{2})(.{2})(.{2})";
                    string substitution = "$1-$2-$3-$4-$5-$6";
                    string result = Regex.Replace(address.ToString(), pattern, substitution);

                    var key = result;
                    var value = adapter.Description;
                    // Add throws on a duplicate key, so only the first Ethernet adapter reporting
                    // a given address is kept.
                    if (!dictionary.ContainsKey(key))
                        dictionary.Add(key,value);
                }
            }

            return dictionary;
        }
    }
}
