/*
 * Keeps a bindable list of accuracy-setting view models in step with the comparer settings
 * published on the ComparerSettingsChanged event. The commands, the translator and the view model
 * factory are taken from the Unity container in the constructor, which also subscribes the
 * handler. Dispose removes that same handler. Each publication rebuilds the whole list rather than
 * editing it.
 */
using Dordanor.Translation;
using HdmbComparer.Commands;
using HdmbComparer.Configuration;
using HdmbComparer.Events;
using Prism.Events;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Unity;

namespace HdmbComparer.ViewModels
{
    public class ComparerSettingsViewModel : INotifyPropertyChanged, IDisposable, IComparerSettingsViewModel
    {
        private readonly IEventAggregator _eventAggregator;
        private ObservableCollection<IAccuracySettingViewModel> _comparerAccuracySettings;
        private readonly IAccuracySettingViewModelFactory _accuracySettingViewModelFactory;

        public ComparerSettingsViewModel(IUnityContainer unityContainer)
        {
            LoadEmbeddedComparerSettingsCommand = unityContainer.Resolve<LoadEmbeddedComparerSettingsCommand>();
            RestoreDefaultConfigurationCommand = unityContainer.Resolve<RestoreDefaultConfigurationCommand>();
            SaveComparerSettingsCommand = unityContainer.Resolve<SaveComparerSettingsCommand>();
            ResourceProvider = unityContainer.Resolve<ILocalizedResourceProvider>();

            _accuracySettingViewModelFactory = unityContainer.Resolve<IAccuracySettingViewModelFactory>();
            _eventAggregator = unityContainer.Resolve<IEventAggregator>();
            // The same method reference must be passed to Unsubscribe in Dispose, otherwise the
            // handler stays registered.
            _eventAggregator.GetEvent<ComparerSettingsChanged>().Subscribe(OnComparerSettingsLoaded);
        }

        internal void OnComparerSettingsLoaded(ComparerSettingsChangedEventArgs args)
        {
            // One view model per accuracy setting, in the settings' order; an empty settings list
            // yields an empty collection.
            var viewModelList = args.ComparerSettings.AccuracySettings
                .Select(comparerSettingsAccuracySetting => _accuracySettingViewModelFactory.Create(comparerSettingsAccuracySetting)).ToList();

            // Assigning through the setter hands bindings the new instance via PropertyChanged;
            // the earlier view models are simply dropped.
            ComparerAccuracySettings = new ObservableCollection<IAccuracySettingViewModel>(viewModelList);
        }

        public ObservableCollection<IAccuracySettingViewModel> ComparerAccuracySettings
        {
            get => _comparerAccuracySettings;
            // There is no equality check, so every assignment raises PropertyChanged, even with
            // the same instance.
            set
            {
                _comparerAccuracySettings = value;
                OnPropertyChanged(nameof(ComparerAccuracySettings));
            }
        }

        public ICommand LoadEmbeddedComparerSettingsCommand { get; }

        public ICommand RestoreDefaultConfigurationCommand { get; }

        public ICommand SaveComparerSettingsCommand { get; }

        public ILocalizedResourceProvider ResourceProvider { get; }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        public void Dispose()
        {
            _eventAggregator.GetEvent<ComparerSettingsChanged>().Unsubscribe(OnComparerSettingsLoaded);
        }
    }
}
