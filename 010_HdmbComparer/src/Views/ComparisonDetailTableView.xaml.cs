/*
 * Table of detail data points that lets the user step through the rows whose values differ, and
 * that follows the chart's selected time. _isNewSearch is set at construction and whenever the
 * comparison entry selection changes, so the next-difference search then starts from the first
 * row. After one search it continues below the current selection. Dispose removes both event
 * subscriptions so the aggregator stops calling this view.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using DORDANOR.VELLELIO.Lab.DataTypes;
using HdmbComparer.Comparison;
using HdmbComparer.Events;
using HdmbComparer.ViewModels;
using Prism.Events;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.Windows;

namespace HdmbComparer.Views
{
    public partial class ComparisonDetailTableView : IDisposable
    {
        private bool _isNewSearch;
        private readonly IEventAggregator _eventAggregator;

        public ComparisonDetailTableView(IEventAggregator eventAggregator, IComparisonDetailTableViewModel viewModel)
        {
            InitializeComponent();
            _eventAggregator = eventAggregator;
            _eventAggregator.GetEvent<ComparisonEntrySelectionChanged>().Subscribe(OnComparisonResultSelectionChanged);
            _eventAggregator.GetEvent<SelectedChartElementChanged>().Subscribe(OnSelectedChartElementChanged);
            DataContext = viewModel;
            _isNewSearch = true;
        }
        
        private void NextDifferenceButton_Click(object sender, RoutedEventArgs e)
        {
            // -1 means every row index is greater than the start point, so the search begins at
            // row 0.
            int selectedRowIndex = -1;

            if (!_isNewSearch)
            {
                // With nothing selected, IndexOf gives -1, so the search again starts at the top.
                // With row 3 selected, rows 0 to 3 are skipped and the search begins at row 4.
                selectedRowIndex = ValueTable.Items.IndexOf(ValueTable.SelectedItem);
            }

            // Skips rows up to and including the selected one, then takes the first differing row.
            // When none is left, nextDifference is null and the selection is cleared.
            DetailTableDataPoint nextDifference = ValueTable.Items.Cast<DetailTableDataPoint>().ToList()
                .SkipWhile(el => ValueTable.Items.IndexOf(el) <= selectedRowIndex)
                .FirstOrDefault(el => el.IsEqual == false);

            ValueTable.SelectedItem = nextDifference;
            ValueTable.ScrollIndexIntoView(ValueTable.Items.IndexOf(ValueTable.SelectedItem));
            _isNewSearch = false;
        }

        private void OnSelectedChartElementChanged(SelectedChartElementChangedEventArgs args)
        {
            // Selects the first row whose Time equals the published time; if no row has that time,
            // the selection becomes null.
            ValueTable.SelectedItem = ((ObservableCollection<DetailTableDataPoint>) ValueTable.ItemsSource).FirstOrDefault(el => el.Time.Equals(args.Time));
            ValueTable.ScrollIntoView(ValueTable.SelectedItem);
        }

        private void OnComparisonResultSelectionChanged(ReportEntry obj)
        {
            _isNewSearch = true;
        }

        public void Dispose()
        {
            _eventAggregator.GetEvent<ComparisonEntrySelectionChanged>().Unsubscribe(OnComparisonResultSelectionChanged);
            _eventAggregator.GetEvent<SelectedChartElementChanged>().Unsubscribe(OnSelectedChartElementChanged);
        }
    }
}
