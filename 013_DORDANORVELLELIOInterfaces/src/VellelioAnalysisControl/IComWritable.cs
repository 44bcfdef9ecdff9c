/*
 * Writes a value by identifier, as a double or a string, and returns a bool.
 */
namespace DORDANOR.VELLELIO.Interfaces.VellelioAnalysisControl
{
    public interface IComWritable
    {
        bool SetCOMValueByID(string description, double value);
        bool SetCOMValueByIDAsStr(string description, string value);
    }
}
