/*
 * Reads a sensor value of a named component, as a double or a string.
 */
namespace DORDANOR.VELLELIO.Interfaces.VellelioAnalysisControl
{
    public interface IConnectorReadable
    {
        double GetValue(string componentId, string sensorId);
        string GetValueAsStr(string componentId, string sensorId);
    }
}
