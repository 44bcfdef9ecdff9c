/*
 * Update check result: installed and latest versions, which may be null, plus whether an update is
 * available.
 */
using System;

namespace HdmbComparer.Events
{
	public class CheckForUpdatesCompletedEventArgs
	{
		public Version? InstalledVersion { get; set; }
		public Version? LatestAvailableVersion { get; set; }
		public bool UpdateAvailable { get; set; }
	}
}
