/*
 * Feeds the detail chart for the comparison report entry that is currently selected. On a
 * selection change it first clears the series and axis titles. Then, if the entry's values differ,
 * it contains no infinity or NaN, and the helper reports the entry as supported by the chart, it
 * sets the axis titles and adds the series the helper builds from the entry's timeline, reference
 * and target values, and condition. A completed comparison also clears the chart. The horizontal
 * axis texts are translated once at construction, and Dispose removes both event aggregator
 * subscriptions.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using HdmbComparer.Comparison;
using HdmbComparer.Events;
using HdmbComparer.Util;
using Prism.Events;
using Unity;
using DORDANOR.VELLELIO.Lab.DataTypes;
using Dordanor.Translation;

namespace HdmbComparer.ViewModels
{
    public class ComparisonDetailChartViewModel : INotifyPropertyChanged, IDisposable,
        IComparisonDetailChartViewModel
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IReportEntryConversionHelper _comparisonHelper;

        /// <summary>
        /// Translated once in the constructor. Each accepted entry picks one of the two according
        /// to its IsTransient flag.
        /// </summary>
        internal string TransientHorizontalAxisTitle;
        internal string StationaryHorizontalAxisTitle;

        private ObservableCollection<DetailChartDataSeries> _dataSeries;
        private string _horizontalAxisTitle;
        private string _verticalAxisTitle;

        public ComparisonDetailChartViewModel(IUnityContainer unityContainer)
        {
            // ResetProperties clears and refills this same collection rather than replacing it, so
            // the bound chart sees the item changes through the collection's own notifications.
            DataSeries = new ObservableCollection<DetailChartDataSeries>();
            
            var resourceProvider = unityContainer.Resolve<ILocalizedResourceProvider>();
            TransientHorizontalAxisTitle = resourceProvider.GetTranslation("Second");
            StationaryHorizontalAxisTitle = resourceProvider.GetTranslation("OperatingPoint");
            // The vertical title starts out empty, while the horizontal title stays null until the
            // first reset.
            VerticalAxisTitle = string.Empty;
            
            _eventAggregator = unityContainer.Resolve<IEventAggregator>();
            _eventAggregator.GetEvent<ComparisonEntrySelectionChanged>().Subscribe(OnComparisonEntrySelectionChanged);
            _eventAggregator.GetEvent<ComparisonSuccessfullyCompleted>().Subscribe(OnComparisonSuccessfullyCompleted);

            _comparisonHelper = unityContainer.Resolve<IReportEntryConversionHelper>();
        }

        internal void OnComparisonSuccessfullyCompleted(ComparisonSuccessfullyCompletedEventArgs obj)
        {
            ResetProperties();
        }

        internal void OnComparisonEntrySelectionChanged(ReportEntry reportEntry)
        {
            // Clears the chart first, so that a rejected entry leaves an empty chart rather than
            // the previous one.
            ResetProperties();

            // Any one of these conditions ends the method with the chart left empty. For example,
            // a null selection, an entry whose reason is not ValuesDifferent, or one containing
            // NaN draws nothing.
            if (reportEntry == null ||
                reportEntry.ErrorReason != ReportingReason.ValuesDifferent ||
                _comparisonHelper.ContainsInfinity(reportEntry) || _comparisonHelper.ContainsNaN(reportEntry)
                || !_comparisonHelper.IsSupportedByChart(reportEntry))
            {
                return;
            }
            
            // Transient entries get the title translated from the "Second" key, and all other
            // entries get the one from "OperatingPoint".
            HorizontalAxisTitle = reportEntry.IsTransient ? TransientHorizontalAxisTitle : StationaryHorizontalAxisTitle;
            // The vertical axis is labelled with the unit symbol from the entry's object
            // description.
            VerticalAxisTitle = reportEntry.ObjectDescription.UnitSymbol;

            foreach (var series in _comparisonHelper.CreateComparisonDetailDataSeries(reportEntry.IsTransient,
                reportEntry.TimeLine, reportEntry.ReferenceValueList, reportEntry.TargetValueList,
                reportEntry.Condition))
            {
                // Adds the series one at a time, so each addition raises its own collection change
                // on the bound collection.
                DataSeries.Add(series);
            }
        }

        private void ResetProperties()
        {
            DataSeries.Clear();
            HorizontalAxisTitle = string.Empty;
            VerticalAxisTitle = string.Empty;
        }

        public ObservableCollection<DetailChartDataSeries> DataSeries
        {
            get => _dataSeries;
            // Unlike the title setters, this setter has no equality check, so every assignment
            // raises PropertyChanged.
            set
            {
                _dataSeries = value;
                OnPropertyChanged();
            }
        }

        public string HorizontalAxisTitle
        {
            get => _horizontalAxisTitle;
            set
            {
                // Assigning the same title again returns early and raises no notification.
                if (value == _horizontalAxisTitle) return;
                _horizontalAxisTitle = value;
                OnPropertyChanged();
            }
        }
        public string VerticalAxisTitle
        {
            get => _verticalAxisTitle;
            set
            {
                if (value == _verticalAxisTitle) return;
                _verticalAxisTitle = value;
                OnPropertyChanged();
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public void Dispose()
        {
            // Unsubscribes the same handlers that were subscribed in the constructor.
            _eventAggregator.GetEvent<ComparisonEntrySelectionChanged>().Unsubscribe(OnComparisonEntrySelectionChanged);
            _eventAggregator.GetEvent<ComparisonSuccessfullyCompleted>().Unsubscribe(OnComparisonSuccessfullyCompleted);
        }
    }
}
