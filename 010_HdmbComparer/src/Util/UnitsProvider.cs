/*
 * Lists unit display names for a category, always starting with "%". An unknown category name
 * yields only that entry.
 */
using System.Collections.Generic;
using System.Linq;
using DORDANOR.VELLELIO.Lab.DataTypes;

namespace HdmbComparer.Util
{
	public class UnitsProvider : IUnitsProvider
	{
		public IList<string> GetUnits(string unitCategoryName)
		{
			var units = new List<string> { "%" };
			if (UnitManager.Manager.Categories.TryGetValue(unitCategoryName, out var category))
			{
				units.AddRange(category.Group.SuitableUnits.Select(el => el.DisplayName));
			}
			return units;
		}
	}
}
