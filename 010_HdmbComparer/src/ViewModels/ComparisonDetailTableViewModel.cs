/*
 * Fills a detail table with data points for the report entry currently selected in the comparison
 * view, which arrives through the ComparisonEntrySelectionChanged event. A finished comparison,
 * published as ComparisonSuccessfullyCompleted, empties the table. The DataPoints collection is
 * created once and then only cleared and refilled, so bindings follow it through collection-change
 * notifications. The header of the first column switches between the Time and OperatingPoint
 * translations depending on whether the entry is transient.
 */
using Dordanor.Translation;
using HdmbComparer.Comparison;
using HdmbComparer.Events;
using HdmbComparer.Util;
using Prism.Events;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Telerik.Windows.Controls;
using Unity;

namespace HdmbComparer.ViewModels
{
    public class ComparisonDetailTableViewModel : INotifyPropertyChanged, IDisposable, IComparisonDetailTableViewModel
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IReportEntryConversionHelper _comparisonHelper;
        private ObservableCollection<DetailTableDataPoint> _dataPoints;
        private string _firstColumnName;

        public ComparisonDetailTableViewModel(IUnityContainer unityContainer)
        {
            // Created once here; the handlers below mutate this instance and never assign a new
            // one.
            DataPoints = new ObservableCollection<DetailTableDataPoint>();
            ResourceProvider = unityContainer.Resolve<ILocalizedResourceProvider>();
            // This default header stays until a ValuesDifferent entry is selected.
            FirstColumnName = ResourceProvider.GetTranslation("Time");

            _eventAggregator = unityContainer.Resolve<IEventAggregator>();
            _eventAggregator.GetEvent<ComparisonEntrySelectionChanged>().Subscribe(OnComparisonEntrySelectionChanged);
            _eventAggregator.GetEvent<ComparisonSuccessfullyCompleted>().Subscribe(OnComparisonSuccessfullyCompleted);
            _comparisonHelper = unityContainer.Resolve<IReportEntryConversionHelper>();
        }

        internal void OnComparisonSuccessfullyCompleted(ComparisonSuccessfullyCompletedEventArgs obj)
        {
            // Only the points are cleared; FirstColumnName keeps whatever the last selected entry
            // set.
            DataPoints.Clear();
        }

        /// <summary>
        /// The table is always emptied first, so a null entry or an entry without differing values
        /// leaves an empty table rather than the previous entry's points.
        /// </summary>
        internal void OnComparisonEntrySelectionChanged(DORDANOR.VELLELIO.Lab.DataTypes.ReportEntry reportEntry)
        {
            DataPoints.Clear();
            if (reportEntry is null || reportEntry.ErrorReason != DORDANOR.VELLELIO.Lab.DataTypes.ReportingReason.ValuesDifferent)
            {
                // Only show the detail table for ReportEntries of the type "ValuesDifferent"
                return;
            }

            // The helper combines the entry's time line with its reference and target value lists
            // under the entry's condition and returns the rows to display.
            var dataPointList = _comparisonHelper.CreateComparisonDetailDataPointCollection(
                reportEntry.TimeLine, 
                reportEntry.ReferenceValueList, 
                reportEntry.TargetValueList, 
                reportEntry.Condition);

            // Points are added one at a time, so each one raises its own collection-change
            // notification.
            foreach (var dataPoint in dataPointList)
            {
                DataPoints.Add(dataPoint);
            }

            // Only reached for ValuesDifferent entries, so an early return above leaves the
            // previous header in place; for example, a transient entry gives the Time header and a
            // non-transient one gives OperatingPoint.
            FirstColumnName = reportEntry.IsTransient ? ResourceProvider.GetTranslation("Time") : ResourceProvider.GetTranslation("OperatingPoint");
        }

        public ObservableCollection<DetailTableDataPoint> DataPoints
        {
            get => _dataPoints;
            set
            {
                _dataPoints = value;
                OnPropertyChanged(nameof(DataPoints));
            }
        }

        public string FirstColumnName
        {
            get => _firstColumnName;
            set
            {
                // Skips the notification when the header is unchanged.
                if (value == _firstColumnName)
                {
                    return;
                }

                _firstColumnName = value;
                OnPropertyChanged(nameof(FirstColumnName));
            }
        }

        public ILocalizedResourceProvider ResourceProvider { get; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        public void Dispose()
        {
            _eventAggregator.GetEvent<ComparisonEntrySelectionChanged>()
                .Unsubscribe(OnComparisonEntrySelectionChanged);

            _eventAggregator.GetEvent<ComparisonSuccessfullyCompleted>()
                .Unsubscribe(OnComparisonSuccessfullyCompleted);
        }
    }
}
