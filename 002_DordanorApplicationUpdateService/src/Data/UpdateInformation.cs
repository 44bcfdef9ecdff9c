using System.Collections.Generic;
using System.ComponentModel;
using Dordanor.ApplicationUpdateService.UpdateManager.Squirrel;

namespace Dordanor.ApplicationUpdateService.Data
{
    /// <summary>
    /// This attribute is what lets TypeDescriptor.GetConverter find UpdateInfoConverter when a
    /// Squirrel result is converted.
    /// </summary>
    [TypeConverter(typeof(UpdateInfoConverter))]
	/// <summary>
	/// Defines the information needed to apply updates.
	/// </summary>
	public class UpdateInformation
    {
        /// <summary>
        /// Gets or sets a list of the Releases to apply, in order.
        /// </summary>
        public List<ReleaseInformation> ReleasesToApply { get; set; }

        /// <summary>
        /// Gets or sets the currently installed version of the application. blank Release if there is no currently installed version.
        /// </summary>
        public ReleaseInformation CurrentlyInstalledVersion { get; set; }

        /// <summary>
        /// Gets or sets the version of the Release which will be updated to.
        /// Blank Release if there is no future release available.
        /// </summary>
        public ReleaseInformation FutureReleaseEntry { get; set; }

        /// <summary>
        /// Gets or sets the local directory containing the downloaded packages; containing the future release entry for installing.
        /// </summary>
        public string PackageDirectory { get; set; }
    }
}
