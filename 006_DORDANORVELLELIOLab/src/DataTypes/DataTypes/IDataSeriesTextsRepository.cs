using DORDANOR.VELLELIO.Lab.DataTypes;

namespace DORDANOR.VELLELIO.Lab.DataTypes.DataTypes
{
    /// <summary>
    /// A repository of <see cref="IDataSeriesTexts"/> objects that are identifiable by their id.
    /// </summary>
    /// <remarks>
    /// The idea is to provide implementations using cloned or non-cloned visualizer objects and provide access using an id like the <code>ComponentId</code>-property.
    /// The substitutability using the interface <see cref="IDataSeriesTextsRepository"/> enables to use objects an strange libraries without the need to know the implementation specific objects.
    /// </remarks>
    public interface IDataSeriesTextsRepository
    {
        /// <summary>
        /// Gets the the data series texts by component ID.
        /// </summary>
        /// <param name="id">id of the data series</param>
        /// <returns>the data series</returns>
        IDataSeriesTexts GetDataSeriesTexts(string id);
    }
}
