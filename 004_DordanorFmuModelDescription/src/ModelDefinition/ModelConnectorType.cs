/*
 * Tells whether a model connector carries data in or out.
 */
namespace Dordanor.Fmu.ModelDescription.ModelDefinition
{
    public enum ModelConnectorType
    {
        Input,
        Output
    }
}
