/*
 * Holds the comparer settings as a tree that the System.Xml.Serialization attributes map to XML: a
 * root element with one VizTypeNodeComparerSettings child and a ComparerAccuracySettings list,
 * with each setting's values stored as XML attributes. ComparerSettingsProvider writes the same
 * names by hand when it builds its XDocument, so a rename here must be repeated there.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace HdmbComparer.Configuration
{
    [XmlType("HdmbComparerSettings")]
    [XmlInclude(typeof(NodeComparerSettings))]
    [XmlInclude(typeof(ComparerAccuracySetting))]
    public class HdmbComparerSettings
    {
        [XmlElement("VizTypeNodeComparerSettings")]
        public NodeComparerSettings NodeComparerSettings { get; set; }

        /// <summary>
        /// XmlArray with XmlArrayItem nests each setting as a ComparerAccuracySetting child under
        /// one ComparerAccuracySettings wrapper element.
        /// </summary>
        [XmlArray("ComparerAccuracySettings")]
        [XmlArrayItem("ComparerAccuracySetting")]
        public List<ComparerAccuracySetting> AccuracySettings { get; set; }
    }

    [XmlType("VizTypeNodeComparerSettings")]
    public class NodeComparerSettings
    {
        /// <summary>
        /// Gets or sets a comma separated list of components which the comparer will skip.
        /// </summary>
        [XmlAttribute(AttributeName = "ComponentsToSkip")]
        public string ComponentsToSkip { get; set; }
    }

    [XmlType("ComparerAccuracySetting")]
    public class ComparerAccuracySetting : IComparerAccuracySetting
    {
        [XmlAttribute(AttributeName = "UnitCategory")]
        public string UnitCategory { get; set; }

        [XmlAttribute(AttributeName = "Accuracy")]
        public double Accuracy { get; set; }

        [XmlAttribute(AttributeName = "ConsiderAsZeroThreshold")]
        public double ConsiderAsZeroThreshold { get; set; }

        [XmlAttribute(AttributeName = "Unit")]
        public string Unit { get; set; }
    }
}
