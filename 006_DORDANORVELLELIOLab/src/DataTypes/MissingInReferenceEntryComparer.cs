using System;
using System.Collections.Generic;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// This class is used to sort report entries into specific categories before displaying them to the user.
    /// </summary>
    public class MissingInReferenceEntryComparer : IComparer<Tuple<ReportingReason, VizTypeSingle, VizTypeSingle, ComparisonCondition>>
    {
        /// <summary>
        /// Sorts entries by the tagged "Component" ancestor of Item3 first, then by Item3 itself.
        /// Item3 must be non-null, as it is for MissingInReference entries.
        /// </summary>
        public int Compare(Tuple<ReportingReason, VizTypeSingle, VizTypeSingle, ComparisonCondition> x, Tuple<ReportingReason, VizTypeSingle, VizTypeSingle, ComparisonCondition> y)
        {
            var xParent = x.Item3.TryGetTaggedNode("Component");
            var yParent = y.Item3.TryGetTaggedNode("Component");

            var idq = VizTypeBase.CompareVizTypesForSorting(xParent, yParent);
            if(idq != 0)
                return idq;
            return VizTypeBase.CompareVizTypesForSorting(x.Item3,y.Item3);
        }
        
    }
}
