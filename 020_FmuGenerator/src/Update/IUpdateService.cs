/*
 * Declares asynchronous checking for and applying of application updates.
 */
using System.Threading.Tasks;

namespace FmuGenerator.Update
{
    public interface IUpdateService
    {
        Task CheckForUpdatesAsync();
        Task UpdateApplicationAsync();
        string RootAppDirectory { get; }
    }
}
