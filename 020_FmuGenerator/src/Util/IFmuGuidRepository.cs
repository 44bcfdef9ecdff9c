/*
 * Looks up an FMU GUID string by scs version and FMI standard.
 */
namespace FmuGenerator.Util
{
    public interface IFmuGuidRepository
    {
        string GetGuid(string scsVersion, string fmiStandard);
    }
}
