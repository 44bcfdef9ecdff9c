/*
 * Represents one Unit entry of UnitDefinitions: a name attribute plus an optional BaseUnit child
 * element, which is omitted when null.
 */
using System.Xml.Serialization;

namespace Dordanor.Fmu.ModelDescription.Fmi20.Types
{
    [XmlType("Unit")]
    [XmlInclude(typeof(FmiBaseUnit))]
    public class FmiUnit
    {
        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }

        [XmlElement(ElementName = "BaseUnit")]
        public FmiBaseUnit BaseUnit { get; set; }
    }
}
