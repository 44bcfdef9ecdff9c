/*
 * Holds the report entries of the latest comparison and forwards the user's selection to other
 * view models. Each ComparisonSuccessfullyCompleted publication replaces the entry list. When the
 * report is empty, it shows an information box saying the documents are equal. Setting
 * SelectedReportEntry publishes ComparisonEntrySelectionChanged, which
 * ComparisonDetailTableViewModel handles to fill its table.
 */
using DORDANOR.VELLELIO.Lab.DataTypes;
using Dordanor.Translation;
using HdmbComparer.Events;
using HdmbComparer.UIServices;
using Prism.Events;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using Unity;

namespace HdmbComparer.ViewModels
{
    public class ComparisonViewModel : INotifyPropertyChanged, IDisposable, IComparisonViewModel
    {
        internal const string MessageBoxHeaderKey = "ComparisonFinished";
        internal const string MessageBoxOkContentKey = "SelectedDocumentsAreEqual";
        private readonly IEventAggregator _eventAggregator;
        private ObservableCollection<ReportEntry> _reportEntries;
        private readonly IMessageBoxService _messageBoxService;
        private ReportEntry _selectedReportEntry;

        public ComparisonViewModel(IUnityContainer unityContainer)
        {
            ResourceProvider = unityContainer.Resolve<ILocalizedResourceProvider>();
            _messageBoxService = unityContainer.Resolve<IMessageBoxService>();

            _eventAggregator = unityContainer.Resolve<IEventAggregator>();
            _eventAggregator.GetEvent<ComparisonSuccessfullyCompleted>().Subscribe(OnComparisonSuccessfullyCompleted);
        }

        internal void OnComparisonSuccessfullyCompleted(ComparisonSuccessfullyCompletedEventArgs args)
        {
            // The null check covers the first run, when no collection exists yet.
            ReportEntries?.Clear();
            // An empty property name tells WPF bindings that every property of this object may
            // have changed.
            OnPropertyChanged("");

            // A new collection is built from the report, so the event args' list is not bound
            // directly.
            ReportEntries = new ObservableCollection<ReportEntry>(args.ComparisonReport);
            // Zero entries means the two documents matched, and the user gets an OK-only
            // information box.
            if (ReportEntries.Count == 0)
            {
                _messageBoxService.Show(ResourceProvider.GetTranslation(MessageBoxOkContentKey),
                    ResourceProvider.GetTranslation(MessageBoxHeaderKey),
                    MessageBoxButton.OK,
                    MessageBoxImage.Information);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ObservableCollection<ReportEntry> ReportEntries
        {
            get => _reportEntries;
            set
            {
                _reportEntries = value;
                OnPropertyChanged(nameof(ReportEntries));
            }
        }

        public ReportEntry SelectedReportEntry
        {
            get => _selectedReportEntry;
            // There is no equality check and no PropertyChanged here. Each assignment is
            // published, including null when the selection is cleared, and the detail table
            // empties itself on null.
            set
            {
                _selectedReportEntry = value;
                _eventAggregator.GetEvent<ComparisonEntrySelectionChanged>().Publish(value);
            }
        }

        public ILocalizedResourceProvider ResourceProvider { get; }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        public void Dispose()
        {
            _eventAggregator.GetEvent<ComparisonSuccessfullyCompleted>()
                .Unsubscribe(OnComparisonSuccessfullyCompleted);
        }
    }
}
