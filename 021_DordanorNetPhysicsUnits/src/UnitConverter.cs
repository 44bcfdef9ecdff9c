using System;
using System.Collections.Generic;

namespace Dordanor.Net.Physics.Units
{
    /// <summary>
    /// Converts values between the units of one quantity type, always through its SI unit.
    /// </summary>
    public static class UnitConverter
    {
        /// <summary>
        /// The quantity type whose name is <paramref name="unitTypeName"/> (e.g. "Pressure"), or null if none has that name.
        /// </summary>
        public static Type GetUnitType(string unitTypeName)
        {
            foreach (var type in UnitProvider.Default.DisplayUnits.Keys)
            {
                if (type.Name == unitTypeName)
                {
                    return type;
                }
            }
            return null;
        }

        /// <summary>
        /// Converts a value given in <paramref name="unit"/> to the SI unit of <paramref name="unitType"/>.
        /// A unit the type does not know gives NaN, which the callers skip like an unknown group.
        /// </summary>
        public static double ConvertValueToSiUnit(double value, string unit, Type unitType)
        {
            return TryGetConversion(unit, unitType, out var conversion) ? conversion.ToSi(value) : double.NaN;
        }

        /// <summary>
        /// Converts a value given in the SI unit of <paramref name="unitType"/> to <paramref name="targetUnit"/>.
        /// A unit the type does not know gives NaN.
        /// </summary>
        public static double ConvertValueToTargetUnit(double siValue, string targetUnit, Type unitType)
        {
            return TryGetConversion(targetUnit, unitType, out var conversion) ? conversion.FromSi(siValue) : double.NaN;
        }

        private static bool TryGetConversion(string unit, Type unitType, out UnitConversion conversion)
        {
            conversion = null;
            // Unit names write powers as "^2"/"^3"; their display form ("m²") names the same unit.
            var units = UnitProvider.Default.GetUnits(unitType);
            return unit != null && (units.TryGetValue(unit, out conversion) || units.TryGetValue(unit.Replace("²", "^2").Replace("³", "^3"), out conversion));
        }
    }
}
