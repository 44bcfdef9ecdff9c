namespace FmuGenerator.ViewModels
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using Dordanor.Translation;
    using Events;
    using Prism.Events;
    using Unity;

    /// <summary>
    /// View model class of the progress bar.
    /// </summary>
    public class ProgressViewModel : INotifyPropertyChanged, IDisposable, IProgressViewModel
    {
        /// <summary>
        /// Field for injected <see cref="IEventAggregator"/>.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Field for injected <see cref="ILocalizedResourceProvider"/>.
        /// </summary>
        private readonly ILocalizedResourceProvider _translator;

        /// <summary>
        /// Backing field of <see cref="ProgressValue"/>.
        /// </summary>
        private int _fmuCreationPercentage;

        /// <summary>
        /// Backing field of <see cref="BusyContent"/>.
        /// </summary>
        private string _fmuCreationProgressMessage;

        /// <summary>
        /// Backing field of <see cref="IsBusy"/>.
        /// </summary>
        private bool _fmuCreationRunning;

        /// <summary>
        /// Backing field of <see cref="CanCancel"/>.
        /// </summary>
        private bool _canCancel;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressViewModel"/> class.
        /// </summary>
        /// <param name="container">Injected unity container instance.</param>
        [InjectionConstructor]
        public ProgressViewModel(IUnityContainer container)
        {
            // Handlers are subscribed once per instance; a second instance would react to the same
            // events as well.
            _eventAggregator = container.Resolve<IEventAggregator>();
            _translator = container.Resolve<ILocalizedResourceProvider>();

            _eventAggregator.GetEvent<AsyncOperationStarted>().Subscribe(OnFmuCreationStarted);
            _eventAggregator.GetEvent<AsyncOperationProgressChanged>().Subscribe(OnFmuCreationProgressChanged);
            _eventAggregator.GetEvent<AsyncOperationCompleted>().Subscribe(OnFmuCreationFinished);
        }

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
        /// Called when FMU creation has started.
        /// </summary>
        private void OnFmuCreationStarted(AsyncOperationStartedEventArgs args)
        {
            // Set before IsBusy so the cancel option is already correct when the progress bar
            // appears.
            CanCancel = args.CanCancel;
            IsBusy = true;
        }

        /// <summary>
        /// Called when FMU creation has finished.
        /// </summary>
        private void OnFmuCreationFinished(AsyncOperationCompletedEventArgs args)
        {
            // Progress value and message are left as they were; the next run overwrites them on
            // its first progress event.
            IsBusy = false;
        }

        /// <summary>
        /// Called when the progress of FMU creation has changed.
        /// </summary>
        private void OnFmuCreationProgressChanged(AsyncOperationProgressChangedEventArgs args)
        {
            ProgressValue = args.ProgressValue;
            // BusyContent arrives as a translation key and is shown translated.
            BusyContent = _translator.GetTranslation(args.BusyContent);
        }

        /// <summary>
        /// Gets or sets progress value of FMU generation process (0-100).
        /// </summary>
        public int ProgressValue
        {
            get => _fmuCreationPercentage;
            set
            {
                // No range check and no change test; every assignment notifies, even with an equal
                // value.
                _fmuCreationPercentage = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets content text of progress bar.
        /// </summary>
        public string BusyContent
        {

            get => _fmuCreationProgressMessage;
            set
            {
                _fmuCreationProgressMessage = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the progress bar should be visible.
        /// </summary>
        public bool IsBusy
        {
            get => _fmuCreationRunning;
            set
            {
                _fmuCreationRunning = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the FMU generation can be canceled.
        /// </summary>
        public bool CanCancel
        {
            get => _canCancel;
            set
            {
                _canCancel = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Releases the events.
        /// </summary>
        public void Dispose()
        {
            // Must match the three subscriptions of the constructor.
            _eventAggregator.GetEvent<AsyncOperationStarted>().Unsubscribe(OnFmuCreationStarted);
            _eventAggregator.GetEvent<AsyncOperationProgressChanged>().Unsubscribe(OnFmuCreationProgressChanged);
            _eventAggregator.GetEvent<AsyncOperationCompleted>().Unsubscribe(OnFmuCreationFinished);
        }
    }
}
