/*
 * Finds a default folder for data files by locating the most recently used project INI file
 * through the registry and reading an output directory from it. GetIniFileFromRegistry first tries
 * the version subkey matching the running version, then walks the other version subkeys from last
 * to first. For each version, GetSpecificIniFile resolves the first LRU entry, with a
 * RecentProject value as a further fallback. GetDataFilePathFromConfig then prefers DataRootDir
 * plus "Results" over outputDir. Any failure yields an empty string, which GetDefaultFilePath
 * replaces with the user's Documents folder.
 */
using System;
using System.Linq;
using System.IO;
using Visualizer.ConfigReader;
using DORDANOR.VELLELIO.Lab.DataTypes;
using DORDANOR.Common.Core;

namespace DORDANOR.VELLELIO.Lab.Utilities
{
    public class PathUtil
    {
        /// <summary>
        /// Gets the project's data file path. Can be used when no project file is open.
        /// </summary>
        /// <returns>Path to data directory. If it cannot be determined, the home directory is returned.</returns>
        public static string GetDefaultFilePath()
        {
            string dataFilePath = GetDefaultDataFilePathFromVellelioConfig();
            if (string.IsNullOrEmpty(dataFilePath))
                dataFilePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            return dataFilePath;
        }

        private static string GetDefaultDataFilePathFromVellelioConfig()
        {
            // Starts empty, so a missing INI file or INI value reaches the Documents fallback in
            // GetDefaultFilePath.
            string dataFilePath = "";
            string lastUsedIniFilePath;
            if (GetIniFileFromRegistry(out lastUsedIniFilePath))
                GetDataFilePathFromConfig(lastUsedIniFilePath, out dataFilePath);

            return dataFilePath;
        }

        private static bool GetIniFileFromRegistryForCurrentVersion(string[] vellelioVersions, out string iniFile)
        {
            bool success = false;
            iniFile = string.Empty;
            // Tried only when the running version appears among the registry subkey names exactly
            // as VersionProvider returns it.
            string currentVersion = VersionProvider.GetVersion();
            if (vellelioVersions.Contains(currentVersion))
                success = GetSpecificIniFile(currentVersion, out iniFile);
            return success;
        }

        private static bool GetSpecificIniFile(string vellelioVersion, out string iniFile)
        {
            bool success = false;
            string projectDir;
            // The unnamed value of the LRU key is taken as the project directory for entries that
            // are bare file names.
            RegistryReader.GetValue(@"Software\DORDANOR\VELLELIO\" + vellelioVersion +
                                    @"\LRU\Projects\", "", out projectDir);
            string defaultProjectFilePath;
            // DefaultProjectFilePath wins, and ProjectDefaultLocation is read only when that value
            // is absent.
            if (!RegistryReader.GetValue(@"Software\DORDANOR\VELLELIO\" + vellelioVersion, "DefaultProjectFilePath", out defaultProjectFilePath))
                RegistryReader.GetValue(@"Software\DORDANOR\VELLELIO\" + vellelioVersion, "ProjectDefaultLocation", out defaultProjectFilePath);


            // Only entry "1" of the LRU list is examined.
            if (RegistryReader.GetValue(@"Software\DORDANOR\VELLELIO\" + vellelioVersion +
                                        @"\LRU\Projects\", "1", out iniFile))
            {
                // A backslash marks the entry as a full path, used as is if the file exists.
                // Without one, the entry is treated as a file name to be located.
                if (iniFile.Contains("\\"))
                {
                    if (!File.Exists(iniFile))
                        iniFile = string.Empty;
                    else
                        success = true;
                }
                else
                {
                    // Example: entry "demo.ini" with LRU directory "C:\Proj" tries
                    // "C:\Proj\demo.ini" first, then the same name under the default project
                    // location.
                    string fileName = Path.Combine(projectDir, iniFile);
                    if (!File.Exists(fileName))
                    {
                        fileName = Path.Combine(defaultProjectFilePath, iniFile);
                        if (!File.Exists(fileName))
                            iniFile = string.Empty;
                        else
                        {
                            iniFile = fileName;
                            success = true;
                        }
                    }
                    else
                    {
                        iniFile = fileName;
                        success = true;
                    }
                }
            }
            return success;
        }

        private static bool GetIniFileFromRegistry(out string iniFile)
        {
            iniFile = string.Empty;
            bool success = false;
            string[] vellelioVersions;
            if (RegistryReader.GetSubKeys(@"Software\DORDANOR\VELLELIO", out vellelioVersions))
            {
                success = GetIniFileFromRegistryForCurrentVersion(vellelioVersions, out iniFile);
                if (!success)
                {
                    // Walks the version subkeys from last to first and stops at the first hit. A
                    // current version that matched but failed above is tried again here.
                    for (int j = vellelioVersions.Length - 1; j >= 0 && !success; j--)
                    {
                        success = GetSpecificIniFile(vellelioVersions[j], out iniFile);
                        if (!success)
                        {
                            // When the LRU lookup fails for a version, that version's
                            // RecentProject value is accepted if it names an existing file.
                            if (RegistryReader.GetValue(@"Software\DORDANOR\VELLELIO\" + vellelioVersions[j],
                                                        "RecentProject", out iniFile))
                            {
                                if (!File.Exists(iniFile))
                                    iniFile = "";
                                else
                                    success = true;
                            }
                        }
                    }
                }
            }
            return success;
        }

        private static void GetDataFilePathFromConfig(string iniFilePath, out string dataFilePath)
        {
            dataFilePath = "";
            string value;
            // DataRootDir takes precedence, so "C:\Data" gives "C:\Data\Results". outputDir is
            // used unchanged.
            if (!string.IsNullOrEmpty(value = IniFileReader.GetValueFromIni("DataRootDir", iniFilePath)))
                dataFilePath = Path.Combine(value, "Results");
            else if(!string.IsNullOrEmpty(value = IniFileReader.GetValueFromIni("outputDir", iniFilePath)))
                dataFilePath = value;
            
        }
    }
}
