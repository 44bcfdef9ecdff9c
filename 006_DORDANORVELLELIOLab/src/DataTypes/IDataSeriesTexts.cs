using System.Collections.Generic;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// A provider for numeric data series names related to visualizerTypes.
    /// </summary>
    public interface IDataSeriesTexts
    {
        /// <summary>
        /// Identifier used to look these texts up in a repository.
        /// </summary>
        string ComponentId { get; }

        string ComponentComment { get; }
        /// <summary>
        /// Name of the tree root the component belongs to.
        /// </summary>
        string RootName { get; }

        string LongName { get; }

        string Name { get; }
       
        /// <summary>
        /// Provides the name of the component and all of its parents.
        /// </summary>
        /// <returns>the list of names</returns>
        List<KeyValuePair<string, List<string>>> Parents { get; }
    }
}
