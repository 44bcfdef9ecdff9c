/*
 * Simulation times read from SCS parameters and copied into DefaultExperiment without any change.
 */
namespace Dordanor.Fmu.ModelDescription.ModelDefinition
{
    public class ModelExperiment
    {
        public double StartTime { get; set; }

        public double StopTime { get; set; }

        public double StepSize { get; set; }
    }
}
