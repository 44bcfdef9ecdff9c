using System.Collections.Generic;
using Dordanor.Multilingual;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// Unit manager interface.
    /// </summary>
    public interface IUnitManager
    {
        /// <summary>
        /// Converts sourceValue into target unit
        ///  Examples: source 1280 kg in target t will result in 1.280 t
        ///            double x = config.Unit.Convert(1280, UnitCategories.Mass, "kg", "t");
        /// </summary>
        /// <param name="sourceValue">value in source unit</param>
        /// <param name="category">source unit's category</param>
        /// <param name="sourceUnit">source unit's name</param>
        /// <returns>converted value</returns>
        double Convert(double sourceValue, UnitCategory category, string sourceUnit);

        /// <summary>
        /// Looks up a setting's unit group matching the given name.
        /// </summary>
        /// <param name="groupName">Name of the unit group which contains units belonging to the same quantity.</param>
        /// <returns>The corresponding unit group.</returns>
        UnitGroup GetUnitGroupByGroupName(string groupName);

        /// <summary>
        ///     Gets a list of all groups containing all supported Names of all parameters:
        ///     e.g. GetAllGroupNames().Contains("Pressure") == true
        /// </summary>
        Dictionary<string, UnitGroup> Groups { get; }

        /// <summary>
        /// Returns the associated unit category of the VisualizerType.
        /// </summary>
        /// <param name="groupAtts">The group attributes.</param>
        /// <returns>The unit category.</returns>
        UnitCategory GetUnitCategoryByGroup(UnitCategoryAttributes groupAtts);

        /// <summary>
        /// Returns all supported units:
        /// e.g. Length = [m, cm, mm, km, in, ft]
        /// </summary>
        Dictionary<string, UnitCategory> Categories { get; }

        /// <summary>
        /// Array form of the single-value conversion from a source unit within the category. Each
        /// element is converted and the result is returned in the same order.
        /// </summary>
        double[] Convert(double[] retValueRaw, UnitCategory category, string sourceUnit);

        /// <summary>
        /// Method for setting unit settings.
        /// </summary>
        /// <param name="settings">the unit settings</param>
        void LoadUnitCategorySettings(VizUnitCategorySettings settings);

        /// <summary>
        /// Persists the given unit manager settings.
        /// </summary>
        /// <param name="settings">the settings to persist</param>
        void PersistUnitCategorySettings(VizUnitCategorySettings settings);

        /// <summary>
        /// Converts sourceValue into target unit
        ///  Examples: source 1280 kg in target t will result in 1.280 t
        ///            double x = config.Unit.Convert(1280, UnitCategories.Mass, "kg", "t");
        /// </summary>
        /// <param name="sourceValueArray">values in source unit</param>
        /// <param name="groupName">group of category of the units</param>
        /// <param name="sourceUnit">source units name</param>
        /// <param name="targetUnit">target units name</param>
        /// <returns>converted values</returns>
        double[] Convert(double[] sourceValueArray, string groupName, string sourceUnit, string targetUnit);

        /// <summary>
        /// Converts sourceValue into target unit
        ///  Examples: source 1280 kg in target t will result in 1.280 t
        ///            double x = config.Unit.Convert(1280, UnitCategories.Mass, "kg", "t");
        /// </summary>
        /// <param name="sourceValue">value in source unit</param>
        /// <param name="groupName">unit's category group name</param>
        /// <param name="sourceUnit">source unit </param>
        /// <param name="targetUnit">unit that the source unit shall be converted to</param>
        /// <returns>converted value</returns>
        double Convert(double sourceValue, string groupName, string sourceUnit, string targetUnit);
    }
}
