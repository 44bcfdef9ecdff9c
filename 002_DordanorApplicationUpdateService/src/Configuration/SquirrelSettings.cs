using System.Configuration;

namespace Dordanor.ApplicationUpdateService.Configuration
{
    /// <summary>
    /// Describes the settings of the Squirrel update manager: where the releases are found and the
    /// name of the application whose packages are applied.
    /// </summary>
    public sealed class SquirrelSettings : ConfigurationElement
    {
        /// <summary>
        /// Gets or sets the url or path of the release folder.
        /// </summary>
        [ConfigurationProperty("connectionString", IsRequired = true)]
        public string ConnectionString
        {
            get => (string) this["connectionString"];
            set => this["connectionString"] = value;
        }

        /// <summary>
        /// Gets or sets the application (package) name.
        /// </summary>
        [ConfigurationProperty("applicationName", IsRequired = true)]
        public string ApplicationName
        {
            get => (string) this["applicationName"];
            set => this["applicationName"] = value;
        }
    }
}
