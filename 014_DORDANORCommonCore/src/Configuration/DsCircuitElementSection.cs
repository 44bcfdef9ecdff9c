/*
 * Holds circuit element settings as a configuration section: subdivision method, subdivision
 * counts and capacity method. Every value is stored and returned as a string, and the declared
 * default applies when an attribute is absent. Clone copies the four values into a new section
 * that belongs to no configuration. The static Name is the section name under which it can be
 * registered.
 */
using System;
using System.Configuration;

namespace DORDANOR.Common.Core.Configuration
{
    public class DsCircuitElementSection : ConfigurationSection, ICloneable
    {
        [ConfigurationProperty("SubDivisionMethod", DefaultValue = "Fix", IsRequired = false, IsKey = false)]
        public string SubDivisionMethod
        {
            get => this["SubDivisionMethod"] as string;
            set => this["SubDivisionMethod"] = value;
        }

        /// <summary>
        /// Numeric counts are kept as text, so callers must parse them; for example, an unset
        /// NumberOfSubDivisions reads as "0" and MaxNumberOfSubDivisions as "16".
        /// </summary>
        [ConfigurationProperty("NumberOfSubDivisions", DefaultValue = "0", IsRequired = false, IsKey = false)]
        public string NumberOfSubDivisions
        {
            get => this["NumberOfSubDivisions"] as string;
            set => this["NumberOfSubDivisions"] = value;
        }
        [ConfigurationProperty("MaxNumberOfSubDivisions", DefaultValue = "16", IsRequired = false, IsKey = false)]
        public string MaxNumberOfSubDivisions
        {
            get => this["MaxNumberOfSubDivisions"] as string;
            set => this["MaxNumberOfSubDivisions"] = value;
        }

        [ConfigurationProperty("CapacityMethod", DefaultValue = "Default", IsRequired = false, IsKey = false)]
        public string CapacityMethod
        {
            get => this["CapacityMethod"] as string;
            set => this["CapacityMethod"] = value;
        }

        /// <summary>
        /// The explicit ICloneable implementation forwards to the typed Clone, so interface callers
        /// get the same copy.
        /// </summary>
        object ICloneable.Clone()
        {
            return this.Clone();
        }

        public DsCircuitElementSection Clone()
        {
            return new DsCircuitElementSection
            {
                SubDivisionMethod = this.SubDivisionMethod,
                NumberOfSubDivisions = this.NumberOfSubDivisions,
                MaxNumberOfSubDivisions = this.MaxNumberOfSubDivisions,
                CapacityMethod = this.CapacityMethod
            };
        }

        public static string Name = "DsCircuitElementSection";
    }
}
