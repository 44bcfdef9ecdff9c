using System.Collections.Generic;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// A numeric <cref="VizTypeBase"/>.
    /// </summary>
    public interface IVizTyepBaseNumeric
    {
        /// <summary>
        /// Minimum value.
        /// </summary>
        double MinValue { get; }

        /// <summary>
        /// Maximum value.
        /// </summary>
        double MaxValue { get; }

        /// <summary>
        /// Minimum value with given selection
        /// </summary>
        /// <param name="selection">a selection of the <cref=""/></param>
        /// <returns>minimum</returns>
        double SelectionMinValue(IList<int> selection);

        /// <summary>
        /// Maximum value with given selection
        /// </summary>
        /// <param name="selection">a selection of the <cref=""/></param>
        /// <returns>maximum</returns>
        double SelectionMaxValue(IList<int> selection);
    }
}
