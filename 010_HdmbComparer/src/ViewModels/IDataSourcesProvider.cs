/*
 * Holds the paths of the reference file and the comparative file.
 */
namespace HdmbComparer.ViewModels
{
    public interface IDataSourcesProvider
    {
        string ReferenceFilePath { get; set; }

        string ComparativeFilePath { get; set; }
    }
}
