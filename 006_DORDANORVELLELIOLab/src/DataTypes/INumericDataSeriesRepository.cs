namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// A repository of <see cref="INumericDataSeries"/> objects that are identifiable by their <code>PathnameLogical</code>-property.
    /// </summary>
    /// <remarks>
    /// The idea is to provide implementations using cloned or non-cloned visualizer objects and provide access using an id like the <code>PathnameLogical</code>-property.
    /// The substitutability using the interface <see cref="INumericDataSeriesRepository"/> enables to use objects an strange libraries without the need to know the implementation specific objects.
    /// </remarks>
    public interface INumericDataSeriesRepository
    {
        /// <summary>
        /// Provides the <see cref="INumericDataSeries"/> according to the path in the VELLELIO tree.
        /// </summary>
        /// <param name="pathnameLogical">name of the object</param>
        /// <returns>
        /// the <see cref="INumericDataSeries"/> or null if it does not exist
        /// </returns>
        INumericDataSeries GetNumericDataSeriesForPathnameLogical(string pathnameLogical);

        /// <summary>
        /// The provides the path to the numeric data series in the VELLELIO tree.
        /// </summary>
        /// <param name="dataSeries">the series according to the path in the VELLELIO tree</param>
        /// <returns>
        /// pathnameLogical of the object or null if it does not exist
        /// </returns>
        string GetPathnameLogicalForNumericDataSeries(INumericDataSeries dataSeries);
    }
}
