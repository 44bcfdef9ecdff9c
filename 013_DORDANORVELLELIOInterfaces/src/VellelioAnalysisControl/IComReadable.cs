/*
 * Reads a value by identifier, as a double or as a string.
 */
namespace DORDANOR.VELLELIO.Interfaces.VellelioAnalysisControl
{
    public interface IComReadable
    {
        double GetCOMValueByID(string description);
        string GetCOMValueByIDAsStr(string description);
    }
}
