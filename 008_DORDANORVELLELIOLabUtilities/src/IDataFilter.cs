/*
 * Contract for loaders that read a named file into a VizDocument.
 */
namespace DORDANOR.VELLELIO.Lab.Utilities
{
    public interface IDataFilter
    {
        DataTypes.VizDocument Load(string fileName);
    }
}
