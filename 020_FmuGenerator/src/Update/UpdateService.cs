/*
 * Checks for and installs application updates with Squirrel's UpdateManager and reports the
 * outcome on Prism events. The update check publishes CheckForUpdatesCompleted with installed and
 * latest versions. The update publishes Started, Progress and Completed events around UpdateApp,
 * then may restart the application with the currently opened file. Each operation creates and
 * disposes its own UpdateManager from the configured update source.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Dordanor.Diagnostics;
using Dordanor.Diagnostics.ExtensionMethods;
using Dordanor.Fmu.Common;
using Dordanor.Fmu.Common.Exceptions;
using Dordanor.Fmu.Common.UiServices;
using Dordanor.Translation;
using FmuGenerator.Events;
using Prism.Events;
using Squirrel;
using Unity;

namespace FmuGenerator.Update
{
    public class UpdateService : IUpdateService
    {
        /// <summary>
        /// Collaborators are pulled from the container, not injected. Each must be registered
        /// before this service is resolved, and the IUpdateSource values are read per call.
        /// </summary>
        public UpdateService(IUnityContainer unityContainer)
        {
            _updateSource = unityContainer.Resolve<IUpdateSource>();
            _resourceProvider = unityContainer.Resolve<ILocalizedResourceProvider>();
            _messageBoxService = unityContainer.Resolve<IMessageBoxService>();
            _eventAggregator = unityContainer.Resolve<IEventAggregator>();
            _currentVersion = unityContainer.Resolve<IApplicationVersionProvider>().ApplicationVersion;
            _logger = unityContainer.Resolve<ILogger>();
            _dataSource = unityContainer.Resolve<IDataSource>();
        }

        public async Task CheckForUpdatesAsync()
        {
            try
            {
                // A fresh manager per call, disposed when the check ends, even on failure.
                using (var updateManager = new UpdateManager(_updateSource.ConnectionString, _updateSource.PackageId))
                {
                    _logger.Info("Starting check for updates");

                    var updateInfo = await updateManager.CheckForUpdate();

                    _logger.Info("Check for updates done...");

                    // The highest release to apply wins. For example, releases 1.2 and 1.3 give
                    // 1.3, and against installed 1.1 UpdateAvailable is true. With no releases,
                    // latest equals installed and UpdateAvailable is false.
                    var latestReleaseVersion = updateInfo.ReleasesToApply.Count > 0
                                                   ? updateInfo.ReleasesToApply.OrderBy(x => x.Version).Last().Version.Version
                                                   : _currentVersion;

                    _eventAggregator.GetEvent<CheckForUpdatesCompleted>().Publish(new CheckForUpdatesCompletedEventArgs
                                                                                      {
                                                                                          InstalledVersion = _currentVersion,
                                                                                          LatestAvailableVersion = latestReleaseVersion,
                                                                                          UpdateAvailable = _currentVersion < latestReleaseVersion
                                                                                      });
                }
            }
            catch (Exception exception)
            {
                // Failures are only logged. No completion event is published, so subscribers hear
                // nothing about a failed check.
                _logger.Error("Check for application update failed", exception);
            }
        }

        public async Task UpdateApplicationAsync()
        {
            try
            {
                // Started goes out first, so the busy UI appears. An error while creating the
                // manager still reaches the catch, which ends that busy state.
                PublishStartedEvent();
                using (var updateManager = new UpdateManager(_updateSource.ConnectionString, _updateSource.PackageId))
                {
                    _logger.Info("Staring update process...");

                    // Squirrel calls back with progress values, and each one is forwarded as an
                    // AsyncOperationProgressChanged event.
                    await updateManager.UpdateApp(PublishProgressChangedEvent);

                    _logger.Info("Installing updates done...");
                }

                // Completion is published before the restart question, so the busy state ends
                // before the message box shows.
                PublishCompletedEvents(false, null);

                // The application restarts only when the user answers Yes.
                if (_messageBoxService.Show(_resourceProvider.GetTranslation("UpdateInstalled_Restart"), _resourceProvider.GetTranslation("RestartApplication"), MessageBoxButton.YesNo, MessageBoxImage.Asterisk) == MessageBoxResult.Yes)
                {
                    _logger.Info("Initiating application restart...");
                    // The currently opened file name is passed, quoted, as the argument for the
                    // restarted process.
                    UpdateManager.RestartApp(null, $"\"{_dataSource.FileName}\"");
                }
            }
            catch (Exception exception)
            {
                // Failure is published as cancelled plus a wrapped error.
                // AsyncOperationErrorReporter shows a message only when both are set, and maps
                // this exception type to its update-failed text.
                PublishCompletedEvents(true, new FmuUpdateApplicationException("Update application failed", exception));
            }
        }

        /// <summary>
        /// Each read creates and disposes an UpdateManager just to ask for its root directory.
        /// </summary>
        public string RootAppDirectory
        {
            get
            {
                using (var updateManager = new UpdateManager(_updateSource.ConnectionString, _updateSource.PackageId))
                {
                    return updateManager.RootAppDirectory;
                }
            }
        }

        private void PublishStartedEvent()
        {
            _eventAggregator.GetEvent<AsyncOperationStarted>()
                .Publish(new AsyncOperationStartedEventArgs { CanCancel = false });
        }

        private void PublishProgressChangedEvent(int progress)
        {
            _eventAggregator.GetEvent<AsyncOperationProgressChanged>()
                .Publish(new AsyncOperationProgressChangedEventArgs
                {
                    ProgressValue = progress,
                    BusyContent = "InstallingUpdate"
                });
        }

        private void PublishCompletedEvents(bool cancelled, Exception error)
        {
            _eventAggregator.GetEvent<AsyncOperationCompleted>()
                .Publish(new AsyncOperationCompletedEventArgs
                {
                    Cancelled = cancelled,
                    Error = error
                });

            // A clean finish also raises UpdateSuccessfullyCompleted, after
            // AsyncOperationCompleted.
            if (!cancelled && error == null)
            {
                _eventAggregator.GetEvent<UpdateSuccessfullyCompleted>().Publish();
            }
        }

        private readonly IEventAggregator _eventAggregator;
        private readonly Version _currentVersion;
        private readonly ILogger _logger;
        private readonly IMessageBoxService _messageBoxService;
        private readonly ILocalizedResourceProvider _resourceProvider;
        private readonly IDataSource _dataSource;
        private readonly IUpdateSource _updateSource;
    }
}
