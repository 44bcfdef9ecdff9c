/*
 * Describes where updates come from: a connection string and package identifier.
 */
namespace FmuGenerator.Update
{
    public interface IUpdateSource
    {
        string ConnectionString { get; }
        string PackageId { get; }
    }
}
