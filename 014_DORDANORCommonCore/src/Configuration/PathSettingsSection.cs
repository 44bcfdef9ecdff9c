/*
 * Configuration section wrapping the component file location collection, whose entries are read
 * from elements named add.
 */
using System;
using System.Configuration;

namespace DORDANOR.Common.Core.Configuration
{
    public class PathSettingsSection : ConfigurationSection, ICloneable
    {
        [ConfigurationProperty("PathSettingsCollection", IsDefaultCollection = false)]
        [ConfigurationCollection(typeof(PathSettingsCollection), AddItemName = "add")]
        public PathSettingsCollection PathSettingsCollection
        {
            get => this["PathSettingsCollection"] as PathSettingsCollection;
            set => this["PathSettingsCollection"] = value;
        }

        object ICloneable.Clone()
        {
            return this.Clone();
        }

        /// <summary>
        /// The new section is given the existing collection object itself rather than newly built
        /// elements.
        /// </summary>
        public PathSettingsSection Clone()
        {
            return new PathSettingsSection()
            {
                PathSettingsCollection = this.PathSettingsCollection
            };
        }

        public static string Name = "PathSettingsSection";
    }
}
