using System.ComponentModel;
using Dordanor.ApplicationUpdateService.UpdateManager.Squirrel;
using NuGet;

namespace Dordanor.ApplicationUpdateService.Data
{
    /// <summary>
    /// Defines the minimum information required for a location and identity of a RELEASE file.
    /// </summary>
    [TypeConverter(typeof(ReleaseEntryConverter))]
    public class ReleaseInformation
    {
        /// <summary>
        /// Filled by ReleaseEntryConverter from a Squirrel release entry; these properties mirror
        /// the fields of one line of a RELEASES file.
        /// </summary>
        public SemanticVersion Version { get; set; }
        public string BaseUrl { get; set; }
        public string Filename { get; set; }
        public long FileSize { get; set; }
        public bool IsDelta { get; set; }
        public string PackageName { get; set; }
        public string Sha1 { get; set; }
    }
}
