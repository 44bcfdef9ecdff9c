/*
 * XML DefaultExperiment element. The factory copies the start time, stop time and step size
 * straight from ModelExperiment, and all three are written as double attributes.
 */
using System.Xml.Serialization;

namespace Dordanor.Fmu.ModelDescription.Fmi20.Types
{
    [XmlType(TypeName = "DefaultExperiment")]
    public class FmiDefaultExperiment
    {
        [XmlAttribute(AttributeName = "stepSize")]
        public double StepSize { get; set; }

        [XmlAttribute(AttributeName = "startTime")]
        public double StartTime { get; set; }

        [XmlAttribute(AttributeName = "stopTime")]
        public double StopTime { get; set; }
    }
}
