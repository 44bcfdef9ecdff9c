using System.Collections;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// A factory for various IEqualityComparers according to <cref="VizTypeBase"/>-types.
    /// </summary>
    public interface IVizTypeComparerFactory
    {
        /// <summary>
        /// Creates an equality comparer for the specified <cref="VizTypeBase"/>.
        /// </summary>
        /// <param name="vizType">the <cref=""/> to compare</param>
        /// <returns>comparer</returns>
        IEqualityComparer CreateEqualityComparer(VizTypeSingle vizType);
    }
}
