/*
 * Maps one component type to a file path as a single configuration entry.
 */
using System.Configuration;

namespace DORDANOR.Common.Core.Configuration
{
    public class ComponentFileLocationElement : ConfigurationElement
    {
        /// <summary>
        /// Required key under which PathSettingsCollection stores and looks up this element.
        /// </summary>
        [ConfigurationProperty("componentType", IsRequired = true, IsKey = true)]
        public string ComponentType
        {
            get => (string) this["componentType"];
            set => this["componentType"] = value;
        }

        [ConfigurationProperty("path")]
        public string Path
        {
            get => (string) this["path"];
            set => this["path"] = value;
        }
    }
}
