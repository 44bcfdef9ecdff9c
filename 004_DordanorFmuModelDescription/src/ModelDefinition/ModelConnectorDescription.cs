/*
 * One connector read from an SCS file. DefaultValue is text with a dot as decimal separator, and
 * Unit has already had its special characters replaced.
 */
namespace Dordanor.Fmu.ModelDescription.ModelDefinition
{
    public class ModelConnectorDescription
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public ModelConnectorType ConnectorType { get; set; }

        public string Unit { get; set; }

        public string DefaultValue { get; set; }
    }
}
