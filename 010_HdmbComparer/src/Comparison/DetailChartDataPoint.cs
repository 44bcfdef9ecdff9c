using System;
using System.Collections.Generic;
using System.Linq;

namespace HdmbComparer.Comparison
{
    /// <summary>
    /// Contains an X and an Y value. 
    /// </summary>
    public class DetailChartDataPoint
    {
        /// <summary>
        /// Creates a new DetailChartDataPoint.
        /// </summary>
        /// <param name="x">The value of the x axis.</param>
        /// <param name="y">The value of the y axis.</param>
        public DetailChartDataPoint(double x, double y)
        {
            // Immutable value pair for one chart point.
            X = x;
            Y = y;
        }

        /// <summary>
        /// Gets the x value.
        /// </summary>
        public double X { get; }

        /// <summary>
        /// Gets the y value.
        /// </summary>
        public double Y { get; }
    }

    /// <summary>
    /// Defines an IList of DetailChartDataPoints with additional metadata.
    /// </summary>
    public class DetailChartDataSeries
    {
        /// <summary>
        /// Creates a new HdmbComparer.Comparison.DetailChartDataSeries instance.
        /// </summary>
        /// <param name="seriesName">The series name.</param>
        /// <param name="isTransient">Value indicating whether data is transient or not.</param>
        /// <param name="points">The points of this HdmbComparer.Comparison.DetailChartDataSeries.</param>
        public DetailChartDataSeries(string seriesName, bool isTransient, IDictionary<double, double> points)
        {
            SeriesName = seriesName;
            // Points follow the enumeration order of the dictionary; with a sorted dictionary they
            // come out ordered by x. Duplicate x values are impossible because keys are unique.
            Points = points.Select(el => new DetailChartDataPoint(el.Key, el.Value)).ToList();
            IsTransient = isTransient;
        }

        /// <summary>
        /// Gets the series name.
        /// </summary>
        public string SeriesName { get; }

        /// <summary>
        /// Gets the points.
        /// </summary>
        public IList<DetailChartDataPoint> Points { get; }
        
        /// <summary>
        /// Gets a value indicating whether data is transient or not.
        /// </summary>
        public bool IsTransient { get; }
    }
}
