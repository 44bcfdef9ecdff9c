/*
 * Resolves series texts by treating the id as a pathname in VizPersistentData.Data.
 */
namespace DORDANOR.VELLELIO.Lab.DataTypes.DataTypes
{
    public class DataSeriesTextsRepository : IDataSeriesTextsRepository
    {
        public IDataSeriesTexts GetDataSeriesTexts(string id)
        {
            return VizPersistentData.Data.GetVizTypeByPathname (id);
        }
    }
}
