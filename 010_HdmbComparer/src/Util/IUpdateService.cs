/*
 * Checks for and installs application updates, and restarts the application with an argument
 * string.
 */
using System.Threading.Tasks;

namespace HdmbComparer.Util
{
    public interface IUpdateService
    {
        Task CheckForUpdatesAsync();

        Task UpdateApplicationAsync();

        void RestartApplication(string arguments);
    }
}
