/*
 * Prepares comparison report data for detail views: one table row per time step, and chart series
 * keyed by time. It also checks whether an entry holds NaN or infinite values and whether its
 * value type can be charted. Table values keep their original type, except that NaN becomes the
 * text "NaN"; chart values are converted to double. For transient entries the chart shows the
 * comparative values between a lower and an upper reference bound derived from the condition's
 * accuracy. Otherwise it shows the reference and comparative values directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DORDANOR.VELLELIO.Lab.DataTypes;
using HdmbComparer.Comparison;

namespace HdmbComparer.Util
{
	public class ReportEntryConversionHelper : IReportEntryConversionHelper
	{
		public IList<DetailTableDataPoint> CreateComparisonDetailDataPointCollection(IList<float> timeSteps, IList<object> referenceValueList, IList<object> targetValueList, ComparisonCondition condition)
		{
			var dataPoints = new List<DetailTableDataPoint>();
			// A null time line gives an empty list. Value lists shorter than the time line yield
			// null at the missing positions.
			if (timeSteps != null)
			{
				for (var i = 0; i < timeSteps.Count; i++)
				{
					var referenceValue = referenceValueList.Count > i ? referenceValueList[i] : null;
					var comparativeValue = targetValueList.Count > i ? targetValueList[i] : null;
					referenceValue = ReplaceNaNByTextualRepresentation(referenceValue);
					comparativeValue = ReplaceNaNByTextualRepresentation(comparativeValue);
					// A step is skipped only when both values are missing. For example, with 3
					// time steps, 2 reference values and 1 target value, rows are made for steps 0
					// and 1 only.
					if (referenceValue != null
						|| comparativeValue != null)
					{
						var dataPoint = new DetailTableDataPoint(timeSteps[i], referenceValue, comparativeValue, condition);
						dataPoints.Add(dataPoint);
					}
				}
			}
			return dataPoints;
		}

		public IList<DetailChartDataSeries> CreateComparisonDetailDataSeries(bool isTransient, IList<float> timeSteps, IList<object> referenceValueList, IList<object> targetValueList, ComparisonCondition condition)
		{
			var dataSerieses = new List<DetailChartDataSeries>();
			var doubleTimeSteps = timeSteps.Select(Convert.ToDouble).ToList();
			var doubleTargetValues = targetValueList.Select(Convert.ToDouble).ToList();
			if (isTransient)
			{
				var minimumReferenceValues = referenceValueList.Select(el => CalculateMinimumReferenceValue(el, condition));
				var maximumReferenceValues = referenceValueList.Select(el => CalculateMaximumReferenceValue(el, condition));
				// Zip stops at the shorter sequence, so surplus values or time steps are dropped,
				// and ToDictionary throws on a repeated time step.
				dataSerieses.Add(new DetailChartDataSeries("ComparativeValues", true, doubleTimeSteps.Zip(doubleTargetValues, (k, v) => new { k, v }).ToDictionary(x => x.k, x => x.v)));
				dataSerieses.Add(new DetailChartDataSeries("MinimumReferenceValues", true, doubleTimeSteps.Zip(minimumReferenceValues, (k, v) => new { k, v }).ToDictionary(x => x.k, x => x.v)));
				dataSerieses.Add(new DetailChartDataSeries("MaximumReferenceValues", true, doubleTimeSteps.Zip(maximumReferenceValues, (k, v) => new { k, v }).ToDictionary(x => x.k, x => x.v)));
			}
			else
			{
				var doubleReferenceValues = referenceValueList.Select(Convert.ToDouble).ToList();
				dataSerieses.Add(new DetailChartDataSeries("ReferenceValues", false, doubleTimeSteps.Zip(doubleReferenceValues, (k, v) => new { k, v }).ToDictionary(x => x.k, x => x.v)));
				dataSerieses.Add(new DetailChartDataSeries("ComparativeValues", false, doubleTimeSteps.Zip(doubleTargetValues, (k, v) => new { k, v }).ToDictionary(x => x.k, x => x.v)));
			}

			return dataSerieses;
		}

		public bool ContainsNaN(ReportEntry reportEntry)
		{
			// Both float and double constants are checked because a boxed float never equals a
			// double. Only the time line is checked, and only for float NaN.
			return reportEntry.ReferenceValueList.Contains(float.NaN) || reportEntry.ReferenceValueList.Contains(double.NaN)
				|| reportEntry.TargetValueList.Contains(float.NaN) || reportEntry.TargetValueList.Contains(double.NaN) || reportEntry.TimeLine.Contains(float.NaN);
		}

		public bool ContainsInfinity(ReportEntry reportEntry)
		{
			// Uses the same float and double pairing as ContainsNaN for both infinities. The time
			// line is not checked here.
			return reportEntry.ReferenceValueList.Contains(float.NegativeInfinity) || reportEntry.ReferenceValueList.Contains(double.NegativeInfinity)
				|| reportEntry.TargetValueList.Contains(float.NegativeInfinity) || reportEntry.TargetValueList.Contains(double.NegativeInfinity)
				|| reportEntry.ReferenceValueList.Contains(float.PositiveInfinity) || reportEntry.ReferenceValueList.Contains(double.PositiveInfinity)
				|| reportEntry.TargetValueList.Contains(float.PositiveInfinity) || reportEntry.TargetValueList.Contains(double.PositiveInfinity);
		}

		public bool IsSupportedByChart(ReportEntry reportEntry)
		{
			// Exact type equality is used, so only these three value types count as chartable.
			return reportEntry.ObjectDescription.Type == typeof(VizTypeFloat) || reportEntry.ObjectDescription.Type == typeof(VizTypeDouble) || reportEntry.ObjectDescription.Type == typeof(VizTypeLong);
		}

		private static object? ReplaceNaNByTextualRepresentation(object? value)
		{
			if (value != null)
			{
				var type = value.GetType();
				// Only boxed float and double NaN become text. Every other value, including values
				// of other types, passes through unchanged.
				if (type == typeof(float))
				{
					var floatValue = (float)value;
					if(float.IsNaN(floatValue))
					{
						value = "NaN";
					}
				}
				else if (type == typeof(double))
				{
					var doubleValue = (double)value;
					if (double.IsNaN(doubleValue))
					{
						value = "NaN";
					}
				}
			}
			return value;
		}

		/// <summary>
		/// Relative accuracy is a percentage of the reference: 200 with accuracy 5 gives 190,
		/// absolute 5 gives 195. Without a condition (long values are compared exactly) the band is
		/// the reference value itself.
		/// </summary>
		private double CalculateMinimumReferenceValue(object referenceValue, ComparisonCondition comparisonCondition)
		{
			var doubleReferenceValue = Convert.ToDouble(referenceValue);
			if (comparisonCondition == null)
			{
				return doubleReferenceValue;
			}
			if (comparisonCondition.IsAbsoluteAccuracy)
			{
				return doubleReferenceValue - comparisonCondition.Accuracy;
			}
			return doubleReferenceValue - doubleReferenceValue * comparisonCondition.Accuracy / 100;
		}

		/// <summary>
		/// Mirrors the minimum: 200 with relative accuracy 5 gives 210, and with absolute accuracy
		/// 5 gives 205.
		/// </summary>
		private double CalculateMaximumReferenceValue(object referenceValue, ComparisonCondition comparisonCondition)
		{
			var doubleReferenceValue = Convert.ToDouble(referenceValue);
			if (comparisonCondition == null)
			{
				return doubleReferenceValue;
			}
			if (comparisonCondition.IsAbsoluteAccuracy)
			{
				return doubleReferenceValue + comparisonCondition.Accuracy;
			}
			return doubleReferenceValue + doubleReferenceValue * comparisonCondition.Accuracy / 100;
		}
	}
}
