/*
 * Exposes the names of the known unit categories as a list.
 */
using System.Collections.Generic;

namespace HdmbComparer.Util
{
    public interface IUnitCategoriesProvider
    {
        List<string> UnitCategories { get; }
    }
}
