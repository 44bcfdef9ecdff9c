/*
 * Tracks whether an application update is available and reacts when one has been installed. The
 * commands that start an update check or an update are resolved from the container. Their results
 * come back as CheckForUpdatesCompleted and UpdateSuccessfullyCompleted events, whose handlers set
 * the bindable UpdateAvailable flag and tool tip. After a successful update the user is asked
 * whether to restart, and only a Yes answer triggers the restart through the update service.
 * Dispose removes both subscriptions.
 */
using Dordanor.Diagnostics.ExtensionMethods;
using Dordanor.Translation;
using HdmbComparer.Commands;
using HdmbComparer.Events;
using HdmbComparer.UIServices;
using HdmbComparer.Util;
using Prism.Events;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using Unity;
using ILogger = Dordanor.Diagnostics.ILogger;

namespace HdmbComparer.ViewModels
{
    public class HdmbComparerUpdateViewModel : INotifyPropertyChanged, IDisposable, IHdmbComparerUpdateViewModel
    {
        internal const string UpdateAvailableTranslationKey = "UpdateAvailable";
        internal const string MessageBoxHeaderKey = "UpdateInstalled_Restart";
        internal const string MessageBoxContentKey = "RestartApplication";
        private bool _updateAvailable;
        private string _updateAvailableToolTip;
        private readonly IEventAggregator _eventAggregator;
        private readonly ILocalizedResourceProvider _resourceProvider;
        private readonly IUpdateService _updateService;
        private readonly IMessageBoxService _messageBoxService;
        private readonly ILogger _logger;

        public HdmbComparerUpdateViewModel(IUnityContainer unityContainer)
        {
            UpdateApplicationCommand = unityContainer.Resolve<UpdateApplicationCommand>();
            CheckForUpdatesCommand = unityContainer.Resolve<CheckForUpdatesCommand>();

            _resourceProvider = unityContainer.Resolve<ILocalizedResourceProvider>();
            _updateService = unityContainer.Resolve<IUpdateService>();
            _messageBoxService = unityContainer.Resolve<IMessageBoxService>();
            // This is the same logger type as the ILogger alias above, written out in full.
            _logger = unityContainer.Resolve<Dordanor.Diagnostics.ILogger>();

            _eventAggregator = unityContainer.Resolve<IEventAggregator>();
            _eventAggregator.GetEvent<CheckForUpdatesCompleted>().Subscribe(OnCheckForUpdatesCompleted);
            _eventAggregator.GetEvent<UpdateSuccessfullyCompleted>().Subscribe(OnApplicationUpdateSuccessfullyCompleted);
        }

        /// <summary>
        /// The flag is cleared before the dialog opens, whatever the user answers.
        /// </summary>
        internal void OnApplicationUpdateSuccessfullyCompleted()
        {
            UpdateAvailable = false;

            var dialogResult = _messageBoxService
                .Show(_resourceProvider.GetTranslation(MessageBoxContentKey),
                    _resourceProvider.GetTranslation(MessageBoxHeaderKey),
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Information);

            // Any answer other than Yes leaves the application running.
            if (dialogResult == MessageBoxResult.Yes)
            {
                _logger.Info("Initiating application restart...");
                _updateService.RestartApplication(string.Empty);
            }
        }

        internal void OnCheckForUpdatesCompleted(CheckForUpdatesCompletedEventArgs args)
        {
            // The tool tip fills the translated template with the installed version as {0} and the
            // latest version as {1}; for example, a template "{0} -> {1}" with 1.2 and 1.3 gives
            // "1.2 -> 1.3". Without an update the tool tip is reset to null, so no stale text
            // remains.
            UpdateAvailable = args.UpdateAvailable;
            UpdateAvailableToolTip = UpdateAvailable 
                ? string.Format(_resourceProvider.GetTranslation(UpdateAvailableTranslationKey), args.InstalledVersion, args.LatestAvailableVersion) 
                : null;
        }

        public bool UpdateAvailable
        {
            get => _updateAvailable;
            set
            {
                // Notifies only on a real change, so repeated check results with the same outcome
                // stay silent.
                if (_updateAvailable != value)
                {
                    _updateAvailable = value;
                    OnPropertyChanged(nameof(UpdateAvailable));
                }
            }
        }

        public string UpdateAvailableToolTip
        {
            get => _updateAvailableToolTip;
            set
            {
                // Same change check as UpdateAvailable; resetting an already null tool tip raises
                // nothing.
                if (_updateAvailableToolTip != value)
                {
                    _updateAvailableToolTip = value;
                    OnPropertyChanged(nameof(UpdateAvailableToolTip));
                }
            }
        }

        public ICommand CheckForUpdatesCommand { get; }

        public ICommand UpdateApplicationCommand { get; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        public void Dispose()
        {
            _eventAggregator.GetEvent<CheckForUpdatesCompleted>().Unsubscribe(OnCheckForUpdatesCompleted);
            _eventAggregator.GetEvent<UpdateSuccessfullyCompleted>().Unsubscribe(OnApplicationUpdateSuccessfullyCompleted);
        }
    }
}
