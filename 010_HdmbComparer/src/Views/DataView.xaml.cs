/*
 * Lays out the main data area by placing the four injected views in their panes: result overview,
 * detail table, detail chart and accuracy grid.
 */
namespace HdmbComparer.Views
{
    public partial class DataView
    {
        public DataView(ComparisonResultView resultView, ComparisonDetailTableView detailTableView,
            ComparisonDetailChartView detailChartView, ComparisonDetailAccuracyGrid accuracyView)
        {
            InitializeComponent();
            OverviewPane.Content = resultView;
            DetailViewTablePane.Content = detailTableView;
            DetailViewChartPane.Content = detailChartView;
            AccuracyPane.Content = accuracyView;
        }
    }
}
