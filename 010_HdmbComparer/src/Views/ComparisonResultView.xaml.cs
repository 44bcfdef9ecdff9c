/*
 * Overview grid of comparison results, bound to the comparison view model. The error reason
 * column's binding is built in code so that its converter can be resolved from the Unity
 * container. The reset button removes all column filters and sorting.
 */
using HdmbComparer.Converter;
using HdmbComparer.ViewModels;
using Prism.Events;
using System.Windows;
using System.Windows.Data;
using Unity;

namespace HdmbComparer.Views
{
    public partial class ComparisonResultView
    {
        private readonly IEventAggregator _eventAggregator;

        public ComparisonResultView(IEventAggregator eventAggregator, IComparisonViewModel comparisonViewModel, IUnityContainer unityContainer)
        {
            InitializeComponent();
            _eventAggregator = eventAggregator;
            DataTable.DataContext = comparisonViewModel;

            ErrorReasonDataColumn.DataMemberBinding = new Binding("ErrorReason")
            {
                Converter = unityContainer.Resolve<ErrorReasonToTextConverter>()
            };
        }

        private void ResetFilterButton_Click(object sender, RoutedEventArgs e)
        {
            // Notifications are held back while each column's filters are cleared, so the grid is
            // told of the change once on resume instead of once per column.
            DataTable.FilterDescriptors.SuspendNotifications();
            foreach (var column in DataTable.Columns)
            {
                column.ClearFilters();
                column.SortingState = Telerik.Windows.Controls.SortingState.None;
            }
            DataTable.FilterDescriptors.ResumeNotifications();
            // Resetting each column's SortingState does not remove the grid's sort descriptors, so
            // those are cleared here as well.
            DataTable.SortDescriptors.Clear();
        }
    }
}
