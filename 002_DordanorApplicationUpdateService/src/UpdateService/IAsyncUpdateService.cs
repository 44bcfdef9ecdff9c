/*
 * Public face of the update service in the event-based async pattern: callers start an operation,
 * follow its ProgressChanged event, and read the outcome from the Completed event rather than from
 * the returned Task.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Dordanor.ApplicationUpdateService.UpdateService
{
    public interface IAsyncUpdateService
    {
        Task CheckForUpdatesAsync(bool ignoreDeltaUpdates);
        event ProgressChangedEventHandler CheckForUpdatesAsyncProgressChanged;
        event AsyncCompletedEventHandler CheckForUpdatesAsyncCompleted;

        Task UpdateApplicationAsync();
        event ProgressChangedEventHandler UpdateApplicationAsyncProgressChanged;
        event AsyncCompletedEventHandler UpdateApplicationAsyncCompleted;
        
        string RootAppDirectory { get; }

        void RestartApplication(String arguments);
    }
}
