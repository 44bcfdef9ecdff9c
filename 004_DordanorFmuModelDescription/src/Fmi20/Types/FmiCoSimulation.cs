/*
 * XML CoSimulation element. The factory sets modelIdentifier from the metadata, and the bool
 * attribute is written every time.
 */
using System.Xml.Serialization;

namespace Dordanor.Fmu.ModelDescription.Fmi20.Types
{
    [XmlType(TypeName = "CoSimulation")]
    public class FmiCoSimulation
    {
        [XmlAttribute(AttributeName = "needsExecutionTool")]
        public bool NeedsExecutionTool { get; set; }

        [XmlAttribute(AttributeName = "modelIdentifier")]
        public string ModelIdentifier { get; set; }
    }
}
