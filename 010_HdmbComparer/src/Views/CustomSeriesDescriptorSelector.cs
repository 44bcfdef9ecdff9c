/*
 * Picks the chart series template for each DetailChartDataSeries. Transient series are drawn as
 * lines: the reference line when the series name contains "Reference", otherwise the comparative
 * line. Non-transient series are drawn as bars. Any other context type throws
 * NotSupportedException.
 */
using System;
using HdmbComparer.Comparison;
using Telerik.Windows.Controls.ChartView;

namespace HdmbComparer.Views
{
    public class CustomSeriesDescriptorSelector : ChartSeriesDescriptorSelector
    {
        public ChartSeriesDescriptor ReferenceLineSeriesDescriptor { get; set; }

        public ChartSeriesDescriptor ComparativeLineSeriesDescriptor { get; set; }

        public ChartSeriesDescriptor BarSeriesDescriptor { get; set; }

        public override ChartSeriesDescriptor SelectDescriptor(ChartSeriesProvider provider, object context)
        {
            DetailChartDataSeries viewModel = context as DetailChartDataSeries;

            if (viewModel == null)
            {
                throw new NotSupportedException("Not supported view model!");
            }

            if (viewModel.IsTransient)
            {
                // The check is case-sensitive, so "ReferenceValues" matches but "reference" falls
                // through to the comparative line.
                if (viewModel.SeriesName.Contains("Reference"))
                {
                    return ReferenceLineSeriesDescriptor;
                }

                return ComparativeLineSeriesDescriptor;
            }

            return BarSeriesDescriptor;
        }
    }
}
