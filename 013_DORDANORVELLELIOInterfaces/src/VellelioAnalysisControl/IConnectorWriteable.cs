/*
 * Sets an actuator value on a named component, as a double or a string, and returns a bool.
 */
namespace DORDANOR.VELLELIO.Interfaces.VellelioAnalysisControl
{
    public interface IConnectorWriteable
    {
        bool SetValue(string componentId, string actuatorId, double value);
        bool SetValueAsStr(string componentId, string actuatorId, string value);
    }
}
