using FmuGenerator.Commands;
using FmuGenerator.Events;
using Prism.Events;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Dordanor.Translation;
using Unity;

namespace FmuGenerator.ViewModels
{
    /// <summary>
    /// View model class of the application update.
    /// </summary>
    public class FmuGeneratorUpdateViewModel : INotifyPropertyChanged, IDisposable, IFmuGeneratorUpdateViewModel
    {
        /// <summary>
        /// Backing field of <see cref="UpdateAvailable"/>.
        /// </summary>
        private bool _updateAvailable;

        /// <summary>
        /// Backing field of <see cref="UpdateAvailableToolTip"/>.
        /// </summary>
        private string _updateAvailableToolTip;

        /// <summary>
        /// Field for injected <see cref="IEventAggregator"/>.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Field for injected <see cref="ILocalizedResourceProvider"/>.
        /// </summary>
        private readonly ILocalizedResourceProvider _resourceProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="FmuGeneratorUpdateViewModel"/> class.
        /// </summary>
        /// <param name="unityContainer">Injected instance of the unity container.</param>
        public FmuGeneratorUpdateViewModel(IUnityContainer unityContainer)
        {
            UpdateApplicationCommand = unityContainer.Resolve<UpdateApplicationCommand>();
            CheckForUpdatesCommand = unityContainer.Resolve<CheckForUpdatesCommand>();
            _resourceProvider = unityContainer.Resolve<ILocalizedResourceProvider>();

            _eventAggregator = unityContainer.Resolve<IEventAggregator>();
            // Subscriptions keep this instance reachable from the aggregator until Dispose removes
            // them.
            _eventAggregator.GetEvent<CheckForUpdatesCompleted>().Subscribe(OnCheckForUpdatesCompleted);
            _eventAggregator.GetEvent<UpdateSuccessfullyCompleted>().Subscribe(OnUpdateCompleted);
        }

        /// <summary>
        /// Resets properties that were depending on the previous update status.
        /// </summary>
        private void OnUpdateCompleted()
        {
            // After a successful update the flag and the tooltip are cleared.
            UpdateAvailable = false;
            UpdateAvailableToolTip = null;
        }

        /// <summary>
        /// Called when checking for updates has finished (may indicate success or error).
        /// </summary>
        private void OnCheckForUpdatesCompleted(CheckForUpdatesCompletedEventArgs args)
        {
            // Set first, because the tooltip below is chosen from the new value.
            UpdateAvailable = args.UpdateAvailable;

            // The translation must hold two placeholders, {0} for the installed and {1} for the
            // latest version; without an update the tooltip is null so no tooltip shows.
            UpdateAvailableToolTip = UpdateAvailable ? string.Format(_resourceProvider.GetTranslation("UpdateAvailable"), args.InstalledVersion, args.LatestAvailableVersion) : null;
        }

        /// <summary>
        /// Gets or sets the value indicating if an update for this version is available.
        /// </summary>
        public bool UpdateAvailable
        {
            get => _updateAvailable;
            set
            {
                // Raises PropertyChanged only on an actual change, so repeated check results do
                // not refresh bindings.
                if (_updateAvailable != value)
                {
                    _updateAvailable = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the value containing the update info "Installed: 4.0.0 Available: 4.0.1" to indicate that there is a new version for download.
        /// </summary>
        public string UpdateAvailableToolTip
        {
            get => _updateAvailableToolTip;
            set
            {
                if (_updateAvailableToolTip != value)
                {
                    _updateAvailableToolTip = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets the command to update the application.
        /// </summary>
        public ICommand UpdateApplicationCommand { get; }

        /// <summary>
        /// Gets the command for manually checking for updates.
        /// </summary>
        public ICommand CheckForUpdatesCommand { get; }

        /// <inheritdoc />
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Handles the portion of the OnPropertyChanged event, which notifies any bound target of any changes to the values of properties.
        /// </summary>
        /// <param name="propertyName">The name of the property that changes.</param>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Releases the events.
        /// </summary>
        public void Dispose()
        {
            // Must pass the same method groups as in the constructor, or the handlers stay
            // subscribed.
            _eventAggregator.GetEvent<CheckForUpdatesCompleted>().Unsubscribe(OnCheckForUpdatesCompleted);
            _eventAggregator.GetEvent<UpdateSuccessfullyCompleted>().Unsubscribe(OnUpdateCompleted);
        }
    }
}
