/*
 * Contract for an update backend: Configure receives the settings section first, then the async
 * members check for and apply releases, report integer progress through the given callback, and
 * return the library-neutral Data types.
 */
using System;
using System.Threading.Tasks;
using Dordanor.ApplicationUpdateService.Configuration;
using Dordanor.ApplicationUpdateService.Data;

namespace Dordanor.ApplicationUpdateService.UpdateManager
{
    interface IUpdateManager : IDisposable
    {
        void Configure(UpdateServiceSettings updateServiceSettings);
        Task<UpdateInformation> CheckForUpdatesAsync(bool ignoreDeltaUpdates, Action<int> onProgressChanged);
        Task<ReleaseInformation> UpdateApplicationAsync(Action<int> onProgressChanged);
        string RootAppDirectory { get; }
        void RestartApplication(string executableToStart = null, string arguments = null);
    }
}
