using System;
using System.ComponentModel;
using System.Configuration;

namespace Dordanor.ApplicationUpdateService.Configuration
{
    /// <summary>
	/// Describes the update services settings.
	/// </summary>
	public sealed class UpdateServiceSettings : ConfigurationSection
    {
        /// <summary>
        /// Gets or sets the <see langword="UpdateManager"/> implementation.
        /// </summary>
        [ConfigurationProperty("updateManagerType", IsRequired = true)]
        [TypeConverter(typeof(TypeNameConverter))]
        public Type UpdateManagerType
        {
            // The string in the configuration is turned into a Type by TypeNameConverter, so it
            // must be a name that type loading can resolve.
            get => (Type) this["updateManagerType"];
            set => this["updateManagerType"] = value;
        }
        
        /// <summary>
        /// Gets or sets the squirrel settings.
        /// Not required if the <see langword="updateManager"/> is your own implementation.
        /// </summary>
        [ConfigurationProperty("squirrelSettings", IsRequired = false, DefaultValue = null)]
        public SquirrelSettings SquirrelSettings
        {
            // Null when the element is absent; the Squirrel backend throws in Configure in that
            // case.
            get => (SquirrelSettings) this["squirrelSettings"];
            set => this["squirrelSettings"] = value;
        }
    }
}
