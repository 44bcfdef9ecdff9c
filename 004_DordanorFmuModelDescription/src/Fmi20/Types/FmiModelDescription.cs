/*
 * Maps the root fmiModelDescription XML element onto an object graph for XmlSerializer. Scalar
 * settings become string attributes, and each child section is a property typed by another class
 * in this namespace. Code either fills the properties and serializes the root, or deserializes a
 * document and walks down from it. Properties left null are left out of the XML.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Dordanor.Fmu.ModelDescription.Fmi20.Types
{
    [XmlType("fmiModelDescription")]
    [XmlInclude(typeof(FmiCoSimulation))]
    [XmlInclude(typeof(FmiUnit))]
    [XmlInclude(typeof(FmiLogCategory))]
    [XmlInclude(typeof(FmiDefaultExperiment))]
    [XmlInclude(typeof(FmiScalarVariable))]
    [XmlInclude(typeof(FmiModelStructure))]
    public class FmiModelDescription
    {
        [XmlAttribute(AttributeName = "fmiVersion")]
        public string FmiVersion { get; set; }

        [XmlAttribute(AttributeName = "modelName")]
        public string ModelName { get; set; }

        [XmlAttribute(AttributeName = "guid")]
        public string Guid { get; set; }

        [XmlAttribute(AttributeName = "description")]
        public string Description { get; set; }

        [XmlAttribute(AttributeName = "author")]
        public string Author { get; set; }

        [XmlAttribute(AttributeName = "version")]
        public string Version { get; set; }

        [XmlAttribute(AttributeName = "generationDateAndTime")]
        public string GenerationDateAndTime { get; set; }

        [XmlAttribute(AttributeName = "variableNamingConvention")]
        public string VariableNamingConvention { get; set; }

        /// <summary>
        /// Held as a string rather than an int, so an unset count is omitted instead of being
        /// written as 0.
        /// </summary>
        [XmlAttribute(AttributeName = "numberOfEventIndicators")]
        public string NumberOfEventIndicators { get; set; }

        [XmlElement(ElementName = "CoSimulation")]
        public FmiCoSimulation CoSimulation { get; set; }

        /// <summary>
        /// Serialized as one UnitDefinitions wrapper holding a Unit element per entry;
        /// LogCategories and ModelVariables follow the same wrapper pattern.
        /// </summary>
        [XmlArray("UnitDefinitions")]
        [XmlArrayItem("Unit")]
        public List<FmiUnit> UnitDefinitions { get; set; }

        [XmlArray("LogCategories")]
        [XmlArrayItem("Category")]
        public List<FmiLogCategory> LogCategories { get; set; }

        [XmlElement(ElementName = "DefaultExperiment")]
        public FmiDefaultExperiment DefaultExperiment { get; set; }

        [XmlArray("ModelVariables")]
        [XmlArrayItem("ScalarVariable")]
        public List<FmiScalarVariable> ModelVariables { get; set; }

        [XmlElement(ElementName = "ModelStructure")]
        public FmiModelStructure ModelStructure { get; set; }
    }
}
