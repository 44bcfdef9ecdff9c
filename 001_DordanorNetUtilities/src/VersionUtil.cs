/*
 * Encodes the calling assembly's version as one number built from its major, minor and build
 * parts.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

namespace Dordanor.Net.Utilities
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class VersionUtil
    {
        /// <summary>
        /// Gets the current assembly version e.g. 17000 for 1.7.0
        /// </summary>
        /// <returns></returns>
        public static long GetCurrentAssemblyVersion()
        {
            var version = Assembly.GetCallingAssembly().GetName().Version;
            // For example, version 2.3.45 gives 2*10000 + 3*1000 + 45 = 23045.
            return version.Major * 10000 + version.Minor * 1000 + version.Build;
        }
    }
}
