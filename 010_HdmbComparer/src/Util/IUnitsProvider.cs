/*
 * Returns the unit names that belong to a given unit category name.
 */
using System.Collections.Generic;

namespace HdmbComparer.Util
{
    public interface IUnitsProvider
    {
        IList<string> GetUnits(string unitCategoryName);
    }
}
