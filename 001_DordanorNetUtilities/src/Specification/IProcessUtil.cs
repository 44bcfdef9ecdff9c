/*
 * Contract for launching a file with a command-line argument string.
 */
namespace Dordanor.Net.Utilities.Specification
{
    public interface IProcessUtil
    {
        void Start(string fileName, string arguments);
    }
}
