/*
 * Picks the label and unit group for a unit category. Unitless categories fall back to the raw
 * unit string, other categories use their current unit or group, and temperature-difference
 * categories get a ΔT suffix or a non-convertible group.
 */
using System.Linq;

namespace DORDANOR.VELLELIO.Lab.DataTypes.Tools
{
    public class UnitUtil
    {
        public static string GetUnitDisplayName(UnitCategory unitCategory, string unit)
        {
            // Example: a temperature-difference category whose current unit displays as K yields
            // "K (ΔT)".
            unit = UnitManager.IsUnitLessCategory(unitCategory) ? unit : unitCategory.CurrentUnit.Value.DisplayName;

            return HandleTemperatureDifference(unitCategory, unit);
        }

        /// <summary>
        /// Get Unit Group based on current unit category or provided raw Unit value
        /// (Temperature.K) -> Temperature
        /// ("K") -> Temperature
        /// </summary>
        public static UnitGroup GetUnitGroup(UnitCategory unitCategory, string unit)
        {
            if (UnitManager.IsUnitLessCategory(unitCategory))
            {
                // A miss returns a default entry whose Value is null, which the next check
                // catches.
                var groupEntry = UnitManager.Manager.Groups.FirstOrDefault(
                    (group) =>
                        group.Value.SuitableUnits.Any(u => u.DisplayName == unit)
                );

                // A match on the Temperature group is rejected, so a unitless "K" ends in
                // NonConvertibleUnitGroup.
                if (groupEntry.Value != null && groupEntry.Value.Name != "Temperature")
                {
                    return groupEntry.Value;
                }
            }

            if (!(UnitManager.IsUnitLessCategory(unitCategory) || UnitManager.IsTemperatureDifference(unitCategory)))
            {
                return unitCategory.Group;
            }

            // Reached for unitless units without a usable group and for all temperature-difference
            // categories.
            return new NonConvertibleUnitGroup(unit);
        }

        private static string HandleTemperatureDifference(UnitCategory unitCategory, string unit)
        {
            if (UnitManager.IsTemperatureDifference(unitCategory))
            {
                unit += " (ΔT)";
            }

            return unit;
        }
    }
}
