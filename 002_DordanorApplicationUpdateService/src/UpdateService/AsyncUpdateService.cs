/*
 * Runs the update manager's operations in the event-based async style: each operation logs, awaits
 * the manager, logs again and raises its Completed event, while the manager's progress callback is
 * re-raised as a ProgressChanged event. Exceptions from the manager are caught, logged and
 * delivered in the Completed event's Error. On success the result travels in UserState, so
 * handlers cast it from there. The logger may be null, since every use is null-conditional.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Dordanor.ApplicationUpdateService.Configuration;
using Dordanor.ApplicationUpdateService.Data;
using Dordanor.ApplicationUpdateService.UpdateManager;
using Dordanor.Diagnostics;

namespace Dordanor.ApplicationUpdateService.UpdateService
{
    internal class AsyncUpdateService : IAsyncUpdateService
    {
        private readonly ILogger _logger;
        private readonly IUpdateManager _updateManager;

        public AsyncUpdateService(ILogger logger, IUpdateManager updateManager)
        {
            _logger = logger;
            _updateManager = updateManager;
        }
        #region Check For UPdates
        /// <summary>
        /// The default for ignoreDeltaUpdates applies only when called on this class, not through
        /// IAsyncUpdateService, whose declaration has none.
        /// </summary>
        public async Task CheckForUpdatesAsync(bool ignoreDeltaUpdates = false)
        {
            try
            {
                _logger?.Info(CallerMemberInfo.Create(), "Starting check for updates...");
                var updateInformation = await _updateManager.CheckForUpdatesAsync(ignoreDeltaUpdates, OnCheckForUpdatesProgressChanged);
                _logger?.Info(CallerMemberInfo.Create(), "Check for updates done.");
                // Cancelled is false and UserState carries the converted UpdateInformation, whose
                // current or future release may be null.
                CheckForUpdatesAsyncCompleted?.Invoke(this, new AsyncCompletedEventArgs(null, false, updateInformation));
            }
            catch (Exception exception)
            {
                _logger?.Error(CallerMemberInfo.Create(), "Check for application update failed.", exception: exception);
                // Cancelled is true and UserState is null, so handlers test Error before reading a
                // result.
                CheckForUpdatesAsyncCompleted?.Invoke(this, new AsyncCompletedEventArgs(exception, true, null));
            }
        }

        private void OnCheckForUpdatesProgressChanged(int progress)
        {
            // The progress value becomes ProgressPercentage unchanged, with no user state.
            CheckForUpdatesAsyncProgressChanged?.Invoke(this, new ProgressChangedEventArgs(progress, null));
        }

        public event ProgressChangedEventHandler CheckForUpdatesAsyncProgressChanged;
        public event AsyncCompletedEventHandler CheckForUpdatesAsyncCompleted;
        #endregion

        #region Update Application
        public async Task UpdateApplicationAsync()
        {
            try
            {
                _logger?.Info(CallerMemberInfo.Create(), "Starting update application...");
                var releaseInformation = await _updateManager.UpdateApplicationAsync(OnUpdateApplicationProgressChanged);
                _logger?.Info(CallerMemberInfo.Create(), "Application Update done.");
                UpdateApplicationAsyncCompleted?.Invoke(this,
                    new AsyncCompletedEventArgs(null, false, releaseInformation));
            }
            catch (Exception exception)
            {
                _logger?.Error(CallerMemberInfo.Create(), "Update of the application failed.", exception: exception);
                UpdateApplicationAsyncCompleted?.Invoke(this, new AsyncCompletedEventArgs(exception, true, null));
            }
        }

        private void OnUpdateApplicationProgressChanged(int progress)
        {
            UpdateApplicationAsyncProgressChanged?.Invoke(this, new ProgressChangedEventArgs(progress, null));
        }

        public event ProgressChangedEventHandler UpdateApplicationAsyncProgressChanged;
        public event AsyncCompletedEventHandler UpdateApplicationAsyncCompleted;
        #endregion

        /// <summary>
        /// Each read goes to the manager, which for the Squirrel wrapper opens a new Squirrel
        /// instance.
        /// </summary>
        public string RootAppDirectory => _updateManager.RootAppDirectory;

        public void RestartApplication(String arguments)
        {
           // No executable is passed, so the manager's restart receives null for it along with the
           // caller's arguments.
           _updateManager.RestartApplication(null, arguments);
        }
    }
}
