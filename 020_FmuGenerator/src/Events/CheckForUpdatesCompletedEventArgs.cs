/*
 * Holds the check result. UpdateAvailable is true only when the installed version is lower than
 * the latest.
 */
using System;

namespace FmuGenerator.Events
{
    public class CheckForUpdatesCompletedEventArgs
    {
        public Version InstalledVersion { get; set; }
        public Version LatestAvailableVersion { get; set; }
        public bool UpdateAvailable { get; set; }
    }
}
