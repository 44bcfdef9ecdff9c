using System;
using System.Globalization;
using System.Linq;
using Dordanor.Diagnostics;
using Dordanor.Diagnostics.ExtensionMethods;
using Dordanor.Multilingual;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// Static functions to convert values from unit to unit and access unit groups / categories
    /// </summary>
    public static class UnitManager
    {
        public static string DimensionLessUnitCategoryId = "DimensionLess";
        private static readonly IFormatProvider EnglishCulture = CultureInfo.GetCultureInfo("en-us");

        /// <summary>
        /// the unit manager VELLELIO handles the conversion between units
        /// </summary>
        public static IUnitManager Manager
        {
            get; set;
        }

        static UnitManager()
        {
            // The first access to UnitManager builds the manager, which reads the categories XML
            // file.
            Manager = new UnitManagerVELLELIO();
        }



        #region unit conversion
        /// <summary>
        /// Converts am array of doubles from their unit to their target unit
        /// </summary>
        /// <param name="sourceValue">the collection double values to convert</param>
        /// <param name="categoryName">the unit category</param>
        /// <param name="sourceUnit">the source unit</param>
        /// <typeparam name="T">System.Double, System.Single, System.Int32</typeparam>
        /// <returns>the array of doubles converted</returns>
        /// <returns>the array of converted double values</returns>
        public static T[] Convert<T>(string categoryName, T[] sourceValue, string sourceUnit)
        {
            // UnitLessCategory here is the property below, so its Id is "UnitLess". These ids
            // return the same array instance. An unknown name throws KeyNotFoundException from the
            // dictionary.
            if (categoryName == string.Empty || categoryName == UnitLessCategory.Id || categoryName == DimensionLessUnitCategoryId)
            {
                return sourceValue;
            }
            return Convert(Manager.Categories[categoryName], sourceValue, sourceUnit);
        }

        /// <summary>
        /// Converts am array of doubles from their unit to their target unit
        /// </summary>
        /// <param name="sourceValue">the collection double values to convert</param>
        /// <param name="category">the unit category</param>
        /// <param name="sourceUnit">the source unit</param>
        /// <typeparam name="T">System.Double, System.Single, System.Int32</typeparam>
        /// <returns>the array of doubles converted</returns>
        /// <returns>the array of converted double values</returns>
        public static T[] Convert<T>(UnitCategory category, T[] sourceValue, string sourceUnit)
        {
            if (category.Id == string.Empty || category.Id == UnitLessCategory.Id || category.Id == DimensionLessUnitCategoryId)
            {
                return sourceValue;
            }
            var doubleVals = new double[sourceValue.Length];

            // this list contains the sourceValue as the target value after conversion
            var convertedList = new T[sourceValue.Length];
            // String arrays are returned unconverted.
            if (typeof(T) == typeof(string))
            {
                return sourceValue;
            }

            for (int i = 0; i < sourceValue.Length; i++)
            {
                doubleVals[i] = System.Convert.ToDouble(sourceValue[i]);
            }
            if (Manager != null)
            {
                // handling of unit conversions having an offset (i.e. temperature)
                if (category.Id == "Temperature_differences" && sourceValue.Any())
                {
                    double[] x = new double[sourceValue.Length];
                    double k = x.Max();
                    for (int j = 0; j < sourceValue.Length; j++)
                    {

                        doubleVals[j] += k;
                        x[j] = k;
                    }
                    doubleVals = Manager.Convert(doubleVals, category, sourceUnit);
                    x = Manager.Convert(x, category, sourceUnit);
                    for (int j = 0; j < sourceValue.Length; j++)
                    {
                        doubleVals[j] = doubleVals[j] - x[j];
                    }
                }
                else
                {
                    doubleVals = Manager.Convert(doubleVals, category, sourceUnit);
                }
            }
            for (int i = 0; i < sourceValue.Length; i++)
            {
                // ChangeType uses en-us. For integer types the double is rounded, not truncated.
                convertedList[i] = (T)System.Convert.ChangeType(doubleVals[i], typeof(T), EnglishCulture);
            }
            return convertedList;
        }
        /// <summary>
        /// Converts am array of doubles from their unit to their target unit
        /// </summary>
        /// <param name="sourceValue">the collection double values to convert</param>
        /// <param name="groupName">the unit category</param>
        /// <param name="sourceUnit">the source unit</param>
        /// <param name="targetUnit">the target unit to convert to</param>
        /// <typeparam name="T">System.Double, System.Single, System.Int32</typeparam>
        /// <returns>the array of doubles converted</returns>
        /// <returns>the array of converted double values</returns>
        public static T[] Convert<T>(T[] sourceValue, string groupName, string sourceUnit, string targetUnit)
        {
            // Equal unit strings skip conversion and return the same array instance.
            if ((typeof(T) == typeof(string)) || object.Equals(sourceUnit, targetUnit))
            {
                return sourceValue;
            }

            var doubleVals = new double[sourceValue.Length];

            // this list contains the sourceValue as the target value after conversion
            var convertedList = new T[sourceValue.Length];

            for (int i = 0; i < sourceValue.Length; i++)
            {
                doubleVals[i] = System.Convert.ToDouble(sourceValue[i]);
            }
            // Without a manager the values are returned only cast back to T.
            if (Manager != null)
            {
                doubleVals = Manager.Convert(doubleVals, groupName, sourceUnit, targetUnit);
            }
            for (int i = 0; i < sourceValue.Length; i++)
            {
                convertedList[i] = (T)System.Convert.ChangeType(doubleVals[i], typeof(T), EnglishCulture);
            }
            return convertedList;
        }
        #endregion

        #region access the units and unit categories and groups

        /// <summary>
        /// Retrieves a unit group by an id. the id is that ids of the VizTranslation_EN file
        /// </summary>
        /// <param name="id">the id of the group</param>
        /// <returns>the unit group found by that id, otherwise null</returns>
        public static UnitGroup GetUnitGroupById(string id)
        {
            if (Manager != null)
            {
                // The id is first resolved to group attributes. A null or empty name gives null.
                UnitCategoryAttributes attr = PublicResources.ResolveUnitGroup(id);

                if (attr != null && !string.IsNullOrEmpty(attr.Name))
                {
                    return Manager.GetUnitGroupByGroupName(attr.Name);
                }
                return null;
            }
            return null;
        }
        /// <summary>
        /// Returns TRUE if the unit category of the viztype is  a viztype with unit category "Temperature"
        /// </summary>
        /// <param name="vizType"></param>
        /// <returns></returns>
        public static bool IsTemperatureOrTemperatureDifference(VizTypeSingle vizType)
        {
            if (vizType == null || vizType.UnitCategory == null)
            {
                return false;
            }

            return vizType.UnitCategory.Id == "Temperature_differences" ||
                   vizType.UnitCategory.Id == "Temperature_absolute";
        }


        /// <summary>
        /// Retrieves a unit group by an id. the id is that ids of the VizTranslation_EN file
        /// </summary>
        /// <param name="vizType">Optional viztype</param>
        /// <param name="id">the id of the group</param>
        /// <returns>the unit group found by that id, otherwise null</returns>
        public static UnitCategory GetUnitCategoryById(VizTypeBase vizType, string id)
        {
            if (Manager != null)
            {
                UnitCategoryAttributes attr = null;

                // Attributes carried by the viztype take precedence over resolving the id.
                if (vizType != null && vizType.UnitCategoryAttributes != null)
                {

                    attr = vizType.UnitCategoryAttributes;
                }

                if (attr == null)
                {
                    attr = PublicResources.ResolveUnitGroup(id);
                }
                if (attr != null)
                {
                    return Manager.GetUnitCategoryByGroup(attr);
                }
                return null;
            }
            Logger.GetCurrentClassLogger().Error("The unit manager was not initialized correctly. Cannot determine unit category for " + id);
            return null;
        }

        /// <summary>
        /// Determines if a unit category actually belongs to the unit manager's pool
        /// </summary>
        /// <param name="unitCategory"></param>
        /// <returns></returns>
        public static bool IsPoolUnitCategory(UnitCategory unitCategory)
        {
            // Reference membership in the manager's pool. Copies with the same Id do not count.
            return Manager.Categories.Values.Contains(unitCategory);
        }

        #endregion

        #region unitless special cases

        /// <summary>
        /// Shared single instance without a group. IsUnitLessCategory relies on reference identity
        /// with it.
        /// </summary>
        private static readonly UnitCategory UnitLessCategoryInstance = new UnitCategory() { Id = "UnitLess" };
        /// <summary>
        /// returns a unit category single instance
        /// </summary>
        public static UnitCategory UnitLessCategory
        {
            get { return UnitLessCategoryInstance; }
        }

        /// <summary>
        /// Determines if the unit category is unit less
        /// </summary>
        /// <param name="unitCategory"></param>
        /// <returns></returns>
        public static bool IsUnitLessCategory(UnitCategory unitCategory)
        {
            // A null category also counts as unit less.
            return unitCategory == null || ReferenceEquals(UnitLessCategoryInstance, unitCategory);
        }
        /// <summary>
        /// Determines if the unit category is a temperature difference
        /// </summary>
        /// <param name="unitCategory"></param>
        /// <returns></returns>
        public static bool IsTemperatureDifference(UnitCategory unitCategory)
        {
            return unitCategory != null && unitCategory.Id == "Temperature_differences";
        }

        /// <summary>
        /// Creates a dimension less category for the unit symbol, or returns the unit less category if the group is unknown
        /// </summary>
        /// <param name="unitSymbol"></param>
        /// <param name="idToAsk"></param>
        /// <returns></returns>
        public static UnitCategory GetDimensionLessCategory(string unitSymbol, string idToAsk)
        {
            if (GetUnitGroupById(idToAsk) != null)
            {
                // Creates a new instance on every call. It throws if no unit of the group has
                // unitSymbol as DisplayName.
                return new UnitCategory(DimensionLessUnitCategoryId, GetUnitGroupById(idToAsk), unitSymbol);
            }
            return UnitLessCategory;
        }

        /// <summary>
        /// Determines wether the passed unit symbol is for Percent, Volume Fraction or Mol Fraction {Mol/mol}
        /// </summary>
        /// <param name="unitSymbol"></param>
        /// <returns></returns>
        public static bool IsSymbolFromDimensionLessCateogry(string unitSymbol)
        {
            // Throws KeyNotFoundException if no "DimLess" group was loaded.
            return Manager.Groups["DimLess"].SuitableUnits.Any(symbol => symbol.DisplayName == unitSymbol);
        }

        #endregion
    }
}
