/*
 * XML BaseUnit element: the exponents of the SI base units plus factor and offset, all stored as
 * strings. XmlSerializer leaves out attributes whose string is null, so units that
 * FmiUnitTypeConverter fills only partly are written with just the attributes they have.
 */
using System.Xml.Serialization;

namespace Dordanor.Fmu.ModelDescription.Fmi20.Types
{
    [XmlType(TypeName = "BaseUnit")]
    public class FmiBaseUnit
    {
        [XmlAttribute(AttributeName = "A")]
        public string Ampere { get; set; }

        [XmlAttribute(AttributeName = "cd")]
        public string Candela { get; set; }

        [XmlAttribute(AttributeName = "K")]
        public string Kelvin { get; set; }

        [XmlAttribute(AttributeName = "kg")]
        public string Kilogramm { get; set; }

        [XmlAttribute(AttributeName = "m")]
        public string Meter { get; set; }

        [XmlAttribute(AttributeName = "mol")]
        public string Mol { get; set; }

        [XmlAttribute(AttributeName = "s")]
        public string Seconds { get; set; }

        [XmlAttribute(AttributeName = "factor")]
        public string Factor { get; set; }

        [XmlAttribute(AttributeName = "offset")]
        public string Offset { get; set; }
    }
}
