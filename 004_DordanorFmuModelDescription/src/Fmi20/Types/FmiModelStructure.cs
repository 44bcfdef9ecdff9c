/*
 * Models the ModelStructure section, whose Outputs list is written as an Outputs wrapper
 * containing one Unknown element per entry.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Dordanor.Fmu.ModelDescription.Fmi20.Types
{
    [XmlType("ModelStructure")]
    [XmlInclude(typeof(FmiUnknown))]
    public class FmiModelStructure
    {
        [XmlArray("Outputs")]
        [XmlArrayItem("Unknown")]
        public List<FmiUnknown> Outputs { get; set; }
    }
}
