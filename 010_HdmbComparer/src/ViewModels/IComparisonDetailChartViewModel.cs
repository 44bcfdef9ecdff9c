/*
 * Holds the data series and axis titles for the comparison detail chart; the observable collection
 * lets the view follow added or removed series.
 */
using HdmbComparer.Comparison;
using System.Collections.ObjectModel;

namespace HdmbComparer.ViewModels
{
    public interface IComparisonDetailChartViewModel
    {
        ObservableCollection<DetailChartDataSeries> DataSeries { get; set; }

        string HorizontalAxisTitle { get; set; }

        string VerticalAxisTitle { get; set; }
    }
}
