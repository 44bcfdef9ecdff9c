/*
 * Chart view that reports the trackball's position to the rest of the window through the Prism
 * event aggregator. When the trackball rests on a DetailChartDataPoint, that point's X is
 * published as the selected time. The detail table view subscribes to this event and selects its
 * row with the matching Time.
 */
using System.Windows;
using Telerik.Windows.Controls.ChartView;
using HdmbComparer.Comparison;
using HdmbComparer.Events;
using HdmbComparer.ViewModels;
using Prism.Events;

namespace HdmbComparer.Views
{
    public partial class ComparisonDetailChartView
    {
        private readonly IEventAggregator _eventAggregator;

        public ComparisonDetailChartView(IEventAggregator eventAggregator, IComparisonDetailChartViewModel chartViewModel)
        {
            InitializeComponent();
            ValueChart.DataContext = chartViewModel;
            _eventAggregator = eventAggregator;
        }

        private void ResetZoomButton_Click(object sender, RoutedEventArgs e)
        {
            // Zoom 1,1 with the pan at the origin returns the chart to its full, unzoomed view.
            ValueChart.Zoom = new Size(1, 1);
            ValueChart.PanOffset = new Point(0, 0);
        }

        private void ChartTrackBallBehavior_TrackInfoUpdated(object sender, TrackBallInfoEventArgs e)
        {
            // Only the first data point under the trackball counts. If there are no points, or the
            // item is not a DetailChartDataPoint, nothing is published.
            if (e.Context.DataPointInfos.Count > 0 && e.Context.DataPointInfos[0].DataPoint.DataItem is DetailChartDataPoint item)
            {
                _eventAggregator.GetEvent<SelectedChartElementChanged>()
                    .Publish(new SelectedChartElementChangedEventArgs { Time = item.X });
            }
        }
    }
}
