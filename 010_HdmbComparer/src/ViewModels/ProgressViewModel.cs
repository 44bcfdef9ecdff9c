/*
 * Mirrors the state of a running asynchronous operation into bindable properties for a busy
 * indicator. Three events drive it: AsyncOperationStarted sets CanCancel and turns IsBusy on,
 * AsyncOperationProgressChanged updates the percentage and the translated status text, and
 * AsyncOperationCompleted turns IsBusy off. Each property setter raises PropertyChanged only when
 * the value really changes. Dispose removes all three subscriptions.
 */
using Dordanor.Translation;
using HdmbComparer.Events;
using Prism.Events;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Unity;

namespace HdmbComparer.ViewModels
{
    public class ProgressViewModel : INotifyPropertyChanged, IDisposable, IProgressViewModel
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly ILocalizedResourceProvider _translator;
        private int _progressValue;
        private string _busyContent;
        private bool _isBusy;
        private bool _canCancel;

        /// <summary>
        /// Marks this as the constructor Unity uses when it builds the view model.
        /// </summary>
        [InjectionConstructor]
        public ProgressViewModel(IUnityContainer container)
        {
            _eventAggregator = container.Resolve<IEventAggregator>();
            _translator = container.Resolve<ILocalizedResourceProvider>();

            _eventAggregator.GetEvent<AsyncOperationStarted>().Subscribe(OnAsyncOperationStarted);
            _eventAggregator.GetEvent<AsyncOperationProgressChanged>().Subscribe(OnAsyncOperationProgressChanged);
            _eventAggregator.GetEvent<AsyncOperationCompleted>().Subscribe(OnAsyncOperationFinished);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        internal void OnAsyncOperationStarted(AsyncOperationStartedEventArgs args)
        {
            // CanCancel is set before IsBusy, so it is already current when bindings react to the
            // busy state.
            CanCancel = args.CanCancel;
            IsBusy = true;
        }

        internal void OnAsyncOperationFinished(AsyncCompletedEventArgs args)
        {
            // Only IsBusy is reset; ProgressValue, BusyContent and CanCancel keep their last
            // values until the next start or progress event.
            IsBusy = false;
        }

        internal void OnAsyncOperationProgressChanged(ProgressChangedEventArgs args)
        {
            // ProgressPercentage is taken as is, with no clamping to the range 0 to 100.
            ProgressValue = args.ProgressPercentage;
            // UserState is used as a translation key; a non-string state is passed on as null.
            BusyContent = _translator.GetTranslation(args.UserState as string);
        }

        public int ProgressValue
        {
            get => _progressValue;
            set
            {
                // For example, two progress events both at 50 percent raise only one notification.
                if (value == _progressValue)
                {
                    return;
                }

                _progressValue = value;
                OnPropertyChanged(nameof(ProgressValue));
            }
        }

        public string BusyContent
        {
            get => _busyContent;
            set
            {
                if (value == _busyContent)
                {
                    return;
                }

                _busyContent = value;
                OnPropertyChanged(nameof(BusyContent));
            }
        }

        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                if (value == _isBusy)
                {
                    return;
                }

                _isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
            }
        }

        public bool CanCancel
        {
            get => _canCancel;
            set
            {
                if (value == _canCancel)
                {
                    return;
                }

                _canCancel = value;
                OnPropertyChanged(nameof(CanCancel));
            }
        }

        public void Dispose()
        {
            _eventAggregator.GetEvent<AsyncOperationStarted>().Unsubscribe(OnAsyncOperationStarted);
            _eventAggregator.GetEvent<AsyncOperationProgressChanged>().Unsubscribe(OnAsyncOperationProgressChanged);
            _eventAggregator.GetEvent<AsyncOperationCompleted>().Unsubscribe(OnAsyncOperationFinished);
        }
    }
}
