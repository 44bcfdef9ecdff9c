using System;

namespace DORDANOR.Common.Core.Attributes
{
    /// <summary>
    /// Attribute which adds the desired Information,
    /// given as displayUnit parameter,
    /// to the summary dataset (also called little dataset)
    /// in case a Parameter is not present in the
    /// actual Physics Library.
    /// User defined Datasets and Physics Libraries
    /// refer to the default summary information defined here.
    /// </summary>
    public class DefaultSummaryInformationAttribute : Attribute
    {
        /// <summary>
        /// An empty DisplayUnit means no unit is given.
        /// </summary>
        public DefaultSummaryInformationAttribute() : this(string.Empty)
        {
        }

        public DefaultSummaryInformationAttribute(string displayUnit)
        {
            this.DisplayUnit = displayUnit;
        }

        public string DisplayUnit { get; set; }
    }
}
