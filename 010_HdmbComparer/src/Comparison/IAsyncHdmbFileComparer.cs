/*
 * Contract for asynchronously comparing a comparative file against a reference file, given both
 * paths.
 */
using System.Threading.Tasks;

namespace HdmbComparer.Comparison
{
    public interface IAsyncHdmbFileComparer
    {
        Task CompareAsync(string referenceFilePath, string comparativeFilePath);
    }
}
