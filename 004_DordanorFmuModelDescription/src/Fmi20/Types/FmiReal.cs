/*
 * Carries the Real element attributes of a variable, its start value and unit, as raw strings that
 * are not parsed here.
 */
using System.Xml.Serialization;

namespace Dordanor.Fmu.ModelDescription.Fmi20.Types
{
    [XmlType("Real")]
    public class FmiReal
    {
        [XmlAttribute(AttributeName = "start")]
        public string StartValue { get; set; }

        [XmlAttribute(AttributeName = "unit")]
        public string Unit { get; set; }
    }
}
