/*
 * Shows the accuracy condition behind the comparison report entry that is currently selected. The
 * constructor subscribes to two event aggregator events. A selection change fills
 * IsAbsoluteAccuracy, Accuracy, Threshold and Unit from the entry's condition, and a completed
 * comparison clears them. Every property raises PropertyChanged only when its value really
 * changes. Dispose removes both subscriptions again.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using DORDANOR.VELLELIO.Lab.DataTypes;
using Dordanor.Translation;
using HdmbComparer.Events;
using Prism.Events;
using Unity;

namespace HdmbComparer.ViewModels
{
    public class ComparisonDetailAccuracyViewModel : IDisposable, INotifyPropertyChanged, IComparisonDetailAccuracyViewModel
    {
        private readonly IEventAggregator _eventAggregator;
        private bool? _isAbsoluteAccuracy;
        private double? _accuracy;
        private double? _threshold;
        private string _unit;

        public ComparisonDetailAccuracyViewModel(IUnityContainer unityContainer)
        {
            ResourceProvider = unityContainer.Resolve<ILocalizedResourceProvider>();

            _eventAggregator = unityContainer.Resolve<IEventAggregator>();
            _eventAggregator.GetEvent<ComparisonEntrySelectionChanged>().Subscribe(OnComparisonEntrySelectionChanged);
            _eventAggregator.GetEvent<ComparisonSuccessfullyCompleted>().Subscribe(OnComparisonSuccessfullyCompleted);
        }

        /// <summary>
        /// A new comparison run invalidates the previous selection, so all fields are emptied.
        /// </summary>
        internal void OnComparisonSuccessfullyCompleted(ComparisonSuccessfullyCompletedEventArgs obj)
        {
            ResetProperties();
        }

        internal void OnComparisonEntrySelectionChanged(ReportEntry reportEntry)
        {
            // Clears the fields first, so that an entry rejected below leaves them empty instead
            // of showing the previous entry's values.
            ResetProperties();
            
            // Only entries whose values differ, and whose object is not string-typed, are
            // displayed. For example, a null selection, or an entry with any other ErrorReason,
            // leaves every field null.
            if (reportEntry == null || 
                reportEntry.ErrorReason != ReportingReason.ValuesDifferent ||
                reportEntry.ObjectDescription?.Type == typeof(VizTypeString))
            {
                return;
            }
            
            // If Condition is null, the null-conditional access keeps each of these properties
            // null.
            IsAbsoluteAccuracy = reportEntry.Condition?.IsAbsoluteAccuracy;
            Accuracy = reportEntry.Condition?.Accuracy;
            Threshold = reportEntry.Condition?.Threshold;
            Unit = reportEntry.Condition?.Unit;
        }

        private void ResetProperties()
        {
            IsAbsoluteAccuracy = null;
            Accuracy = null;
            Threshold = null;
            Unit = null;
        }

        public bool? IsAbsoluteAccuracy
        {
            get => _isAbsoluteAccuracy;
            set
            {
                // Nullable comparison treats null and null as equal, so resetting fields that are
                // already empty raises no events.
                if (_isAbsoluteAccuracy != value)
                {
                    _isAbsoluteAccuracy = value;
                    OnPropertyChanged();
                }
            }
        }

        public double? Accuracy
        {
            get => _accuracy;
            set
            {
                if (_accuracy != value)
                {
                    _accuracy = value;
                    OnPropertyChanged();
                }
            }
        }

        public double? Threshold
        {

            get => _threshold;
            set
            {
                if (_threshold != value)
                {
                    _threshold = value;
                    OnPropertyChanged();
                }
            }
        }

        public string Unit
        {

            get => _unit;
            set
            {
                if (value != _unit)
                {
                    _unit = value;
                    OnPropertyChanged();
                }
            }
        }

        public ILocalizedResourceProvider ResourceProvider { get; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Unsubscribes the same handlers that the constructor subscribed, so the aggregator stops
        /// calling this instance.
        /// </summary>
        public void Dispose()
        {
            _eventAggregator.GetEvent<ComparisonEntrySelectionChanged>().Unsubscribe(OnComparisonEntrySelectionChanged);
            _eventAggregator.GetEvent<ComparisonSuccessfullyCompleted>().Unsubscribe(OnComparisonSuccessfullyCompleted);
        }
    }
}
