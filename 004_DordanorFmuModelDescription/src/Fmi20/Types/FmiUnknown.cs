/*
 * Represents one Unknown entry of the ModelStructure outputs, carrying only its integer index
 * attribute.
 */
using System.Xml.Serialization;

namespace Dordanor.Fmu.ModelDescription.Fmi20.Types
{
    [XmlType("Unknown")]
    public class FmiUnknown
    {
        [XmlAttribute(AttributeName = "index")]
        public int Index { get; set; }
    }
}
