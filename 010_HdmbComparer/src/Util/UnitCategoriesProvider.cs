/*
 * Builds the category list once, at construction: "default" first, then every category name the
 * unit manager knows.
 */
using System.Collections.Generic;
using System.Linq;
using DORDANOR.VELLELIO.Lab.DataTypes;

namespace HdmbComparer.Util
{
	public class UnitCategoriesProvider : IUnitCategoriesProvider
	{
		public UnitCategoriesProvider()
		{
			UnitCategories = new List<string>();
			UnitCategories.Add("default");
			UnitCategories.AddRange(UnitManager.Manager.Categories.Keys.ToArray());
		}

		public List<string> UnitCategories { get; }
	}
}
