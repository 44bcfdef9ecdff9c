// Stand-in for Squirrel.Windows' UpdateInfo (not served here): the result of a check, the installed
// release, the newest release and the releases newer than the installed one.
using System.Collections.Generic;

namespace Squirrel
{
    public class UpdateInfo
    {
        public ReleaseEntry CurrentlyInstalledVersion { get; set; }
        public ReleaseEntry FutureReleaseEntry { get; set; }
        public List<ReleaseEntry> ReleasesToApply { get; set; } = new List<ReleaseEntry>();
        public string PackageDirectory { get; set; }
    }
}
