using Microsoft.Win32;

namespace Dordanor.Vellelio.SetupUtilityApp
{
    public static class NetFrameworkHelper
    {
        private const string NetFramework4FullKey = @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full";

        // Lowest "Release" value of each .NET Framework 4.5+ version, newest first.
        private static readonly (int release, string version)[] Releases =
        {
            (533320, "4.8.1"), (528040, "4.8"), (461808, "4.7.2"), (461308, "4.7.1"), (460798, "4.7"),
            (394802, "4.6.2"), (394254, "4.6.1"), (393295, "4.6"), (379893, "4.5.2"), (378675, "4.5.1"),
            (378389, "4.5")
        };

        /// <summary>
        /// Returns the installed .NET Framework 4.5+ version, null when no "Release" value exists
        /// (older than 4.5) and an empty string when the release is not recognized.
        /// </summary>
        public static string GetLatestNetFramework()
        {
            using (var key = Registry.LocalMachine.OpenSubKey(NetFramework4FullKey))
            {
                var release = key?.GetValue("Release");
                if (release == null)
                    return null;

                foreach (var (minRelease, version) in Releases)
                    if (release is int value && value >= minRelease)
                        return version;

                return string.Empty;
            }
        }
    }
}
