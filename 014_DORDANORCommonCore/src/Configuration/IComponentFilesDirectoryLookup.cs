/*
 * Resolves a component type id to the directory holding its files.
 */
namespace DORDANOR.Common.Core.Configuration
{
    public interface IComponentFilesDirectoryLookup
    {
        string GetComponentFileDirectory(string componentTypeId);
    }
}
