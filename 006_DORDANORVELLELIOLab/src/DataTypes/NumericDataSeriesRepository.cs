/*
 * Maps numeric data series to and from logical pathnames through the shared VizPersistentData.Data
 * store. The as-cast makes a pathname whose element is not an INumericDataSeries yield null.
 */
namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    public class NumericDataSeriesRepository : INumericDataSeriesRepository
    {
        #region Implementation of INumericDataSeriesRepository

        public INumericDataSeries GetNumericDataSeriesForPathnameLogical(string pathnameLogical)
        {
            return VizPersistentData.Data.GetVizTypeByPathname(pathnameLogical) as INumericDataSeries;
        }

        public string GetPathnameLogicalForNumericDataSeries(INumericDataSeries dataSeries)
        {
            return VizPersistentData.Data.GetPathnameLogical(dataSeries);
        }

        #endregion
    }
}
