/*
 * Scans an INI-style file line by line for the first line starting with the key and returns the
 * text after its first '=', with spaces and single quotes trimmed from both ends, or null when no
 * line matches.
 */
using System;
using System.IO;

namespace Visualizer.ConfigReader
{
    public class IniFileReader
    {
        public static string GetValueFromIni(string key, string iniFilePath)
        {
            string value = null;
            string line;
            using (FileStream file = new FileStream(iniFilePath, FileMode.Open, FileAccess.Read))
            {
                using (StreamReader reader = new StreamReader(file))
                {
                    // An empty extracted value keeps the loop going, so a later matching line can
                    // still supply the result.
                    while (!reader.EndOfStream && string.IsNullOrEmpty(value))
                    {
                        line = reader.ReadLine();
                        // This is a prefix match: key "Port" also matches "PortName=x"; a line
                        // without '=' gives IndexOf -1, so the whole line is returned.
                        if (line.StartsWith(key))
                            value = line.Substring(line.IndexOf('=') + 1).Trim(new char[] { ' ', '\'' });
                    }
                }
            }
            return value;
        }
    }
}
