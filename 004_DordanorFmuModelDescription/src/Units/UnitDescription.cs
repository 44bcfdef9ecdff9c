/*
 * Data contract for one JSON unit entry read by UnitDescriptionRepository. The JSON member names
 * are the short SI symbols. Members missing from the JSON stay null, and EmitDefaultValue = false
 * leaves null members out when writing. FmiUnitTypeConverter copies each field into FmiBaseUnit,
 * and Name is the key that connector unit strings are matched against.
 */
using System.Runtime.Serialization;

namespace Dordanor.Fmu.ModelDescription.Units
{
    [DataContract]
    public class UnitDescription
    {
        [DataMember(Name = "Name")]
        public string Name { get; set; }

        [DataMember(Name = "s", EmitDefaultValue = false)]
        public string Seconds { get; set; }

        [DataMember(Name = "m", EmitDefaultValue = false)]
        public string Meter { get; set; }

        [DataMember(Name = "A", EmitDefaultValue = false)]
        public string Ampere { get; set; }

        [DataMember(Name = "K", EmitDefaultValue = false)]
        public string Kelvin { get; set; }

        [DataMember(Name = "mol", EmitDefaultValue = false)]
        public string Mol { get; set; }

        [DataMember(Name = "cd", EmitDefaultValue = false)]
        public string Candela { get; set; }

        [DataMember(Name = "kg", EmitDefaultValue = false)]
        public string Kilogramm { get; set; }

        [DataMember(Name = "factor", EmitDefaultValue = false)]
        public string Factor { get; set; }

        [DataMember(Name = "offset", EmitDefaultValue = false)]
        public string Offset { get; set; }
    }
}
