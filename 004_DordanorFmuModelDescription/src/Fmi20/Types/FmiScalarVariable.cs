/*
 * Describes one ScalarVariable entry of ModelVariables: name, description, causality and initial
 * are string attributes, and the typed value is a nested Real element.
 */
using System.Xml.Serialization;

namespace Dordanor.Fmu.ModelDescription.Fmi20.Types
{
    [XmlType("ScalarVariable")]
    [XmlInclude(typeof(FmiReal))]
    public class FmiScalarVariable
    {
        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }

        [XmlAttribute(AttributeName = "description")]
        public string Description { get; set; }

        [XmlAttribute(AttributeName = "causality")]
        public string Causality { get; set; }

        /// <summary>
        /// An int, so this attribute is always written, 0 included, even when it was never set.
        /// </summary>
        [XmlAttribute(AttributeName = "valueReference")]
        public int ValueReference { get; set; }

        [XmlElement(ElementName = "Real")]
        public FmiReal Value { get; set; }

        [XmlAttribute(AttributeName = "initial")]
        public string Initial { get; set; }
    }
}
