using System;
using System.Collections.Generic;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// An abstract factory for the various VizType series objects.
    /// The receiver of this interface is responsible to setup all dependencies of created objects,
    /// e.g. the creator of a VizTypeDouble needs to provide an IVizTypePersitent.
    /// </summary>
    public interface IDataSeriesFactory
    {
        /// <summary>
        /// Method to create a double data series.
        /// </summary>
        /// <param name="name">The name of the data series.</param>
        /// <param name="unit">The data series unit.</param>
        /// <param name="data">The data values.</param>
        /// <returns>The created data series</returns>
        VizTypeDouble CreateDoubleSeries(string name, string unit, IEnumerable<double> data);

        /// <summary>
        /// Method to create a long data series.
        /// </summary>
        /// <param name="name">The name of the data series.</param>
        /// <param name="unit">The data series unit.</param>
        /// <param name="data">The data values.</param>
        /// <returns>The created data series</returns>
        VizTypeLong CreateLongSeries(string name, string unit, IEnumerable<int> data);

        /// <summary>
        /// Method to create a string data series.
        /// </summary>
        /// <param name="name">The name of the data series.</param>
        /// <param name="data">The data values.</param>
        /// <returns>The created data series</returns>
        VizTypeString CreateStringSeries(string name, IEnumerable<string> data);

        /// <summary>
        /// Method to create a bool data series.
        /// </summary>
        /// <param name="name">The name of the data series.</param>
        /// <param name="data">The data values.</param>
        /// <returns>The created data series</returns>
        VizTypeBool CreateBoolSeries(string name, IEnumerable<bool> data);

        /// <summary>
        /// Method to create a date data series.
        /// </summary>
        /// <param name="name">The name of the data series.</param>
        /// <param name="data">The data values.</param>
        /// <returns>The created data series</returns>
        VizTypeDate CreateDateSeries(string name, IEnumerable<DateTime> data);
    }
}
