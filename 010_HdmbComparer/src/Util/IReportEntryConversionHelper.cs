/*
 * Turns the reference and target values of a comparison, paired with their time steps, into table
 * data points and chart series under a comparison condition. It also checks a report entry for NaN
 * or infinity values and for whether the chart supports it.
 */
using DORDANOR.VELLELIO.Lab.DataTypes;
using HdmbComparer.Comparison;
using System.Collections.Generic;

namespace HdmbComparer.Util
{
    public interface IReportEntryConversionHelper
    {
        IList<DetailTableDataPoint> CreateComparisonDetailDataPointCollection(IList<float> timeSteps, IList<object> referenceValueList, IList<object> targetValueList, ComparisonCondition condition);

        IList<DetailChartDataSeries> CreateComparisonDetailDataSeries(bool isTransient, IList<float> timeSteps, IList<object> referenceValueList, IList<object> targetValueList, ComparisonCondition condition);

        bool ContainsNaN(ReportEntry reportEntry);

        bool ContainsInfinity(ReportEntry reportEntry);

        bool IsSupportedByChart(ReportEntry reportEntry);
    }
}
