using Dordanor.Diagnostics;
using Dordanor.Net.Physics.Units;
using System;
using System.Collections.Generic;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    public class VizUnitManager
    {

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="sourceValue">Value to convert.</param>
        /// <param name="category">Category to convert to. Its current unit is used as traget unit. </param>
        /// <param name="sourceUnit">If category is unitless then this will be used as target Unit.</param>
        /// <returns>Converted Value.</returns>
        public double Convert(double sourceValue, UnitCategory category, string sourceUnit)
        {
            var cu = category.CurrentUnit.Value;

            return Convert(sourceValue, cu.GroupName, sourceUnit, cu.Name);
        }


        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="sourceValue">Value to convert.</param>
        /// <param name="groupName">Group to convert to. </param>
        /// <param name="sourceUnit">Unit to convert from.</param>
        /// <param name="targetUnit">Unit to convert to.</param>
        /// <returns>Converted Value.</returns>
        public double Convert(double sourceValue, string groupName, string sourceUnit, string targetUnit)
        {
            Type unitType = UnitConverter.GetUnitType(VerifyGroupName(groupName));

            // Dimensionless data should be always the same independent on user's convertation settings
            if (groupName == "UnitLess")
            {
                return sourceValue;
            }

            if (unitType == null)
            {
                Logger.GetCurrentClassLogger().Warn(CallerMemberInfo.Create(), $"The provided unit group name '{groupName}' was not found. Conversion from {sourceUnit} to {targetUnit} impossible - returning source value");
                // An unknown group yields NaN, not the source value, despite the log text; callers
                // must expect NaN.
                return Double.NaN;//This value will be detected by core and skipped in calcualtion witouth did and error  
            }

            // Converts in two steps through the SI unit, so any source and target in the same
            // group can be combined.
            var baseValue = UnitConverter.ConvertValueToSiUnit(sourceValue, sourceUnit, unitType);
            return UnitConverter.ConvertValueToTargetUnit(baseValue, targetUnit, unitType);
        }



        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="sourceValueArray">Array of the values to convert.</param>
        /// <param name="category">Category to convert to. Its current unit is used as traget unit. </param>
        /// <param name="sourceUnit">If category is unitless then this will be used as target Unit.</param>
        /// <returns>Converted Value.</returns>
        public double[] ConvertArray(double[] sourceValueArray, UnitCategory category, string sourceUnit)
        {
            var cu = category.CurrentUnit.Value;

            return ConvertArray(sourceValueArray, cu.GroupName, sourceUnit, cu.Name);
        }


        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="sourceValueArray">Array of the values to convert.</param>
        /// <param name="groupName">Group to convert to. </param>
        /// <param name="sourceUnit">Unit to convert from.</param>
        /// <param name="targetUnit">Unit to convert to.</param>
        /// <returns>Converted Value.</returns>
        public double[] ConvertArray(double[] sourceValueArray, string groupName, string sourceUnit, string targetUnit)
        {
            // Each value goes through the scalar Convert, so a UnitLess group keeps its values and
            // an unknown group gives NaN.
            var resultValueList = new List<double>();

            foreach (var sourceValue in sourceValueArray)
            {
                resultValueList.Add(Convert(sourceValue, groupName, sourceUnit, targetUnit));
            }
            return resultValueList.ToArray();
        }

        private string VerifyGroupName(string groupName)
        {
            // Maps the names used in this application's groups to the converter's type names. This
            // is the reverse of the renaming in LoadGroupsNUnits.
            if (groupName == "Voltage")
            {
                groupName = "ElectricVoltage";
            }
            if (groupName == "ElectricCapacity")
            {
                groupName = "Capacitance";
            }
            if (groupName == "Spec_Energy")
            {
                groupName = "Enthalpy";
            }
            if (groupName == "DimLess")
            {
                groupName = "Fraction";
            }
            if(groupName == "Speed")
            {
                groupName = "Velocity";
            }
            return groupName;
        }

        /// <summary>
        /// Creates groups and units based on the provided Dordanor.Net.Physics.Units.UnitConverter_0_8 
        /// </summary>
        /// <param name="groups">The source or target for the created groups</param>
        /// <param name="units">The source or target for the created units</param>
        public void LoadGroupsNUnits(Dictionary<string, UnitGroup> groups, Dictionary<string, Unit> units)
        {
            var unitDefinitions = UnitProvider.Default.DisplayUnits;
            foreach (var unitGroup in unitDefinitions)
            {
                //Enumerate variables
                var typeName =  unitGroup.Key.Name;
                // Converter type names are renamed to the application's group names. Temperature
                // difference merges into Temperature, and both Dimensionless and Fraction become
                // DimLess.
                if (typeName.Equals("TEMPERATUREDIFFERENCE", StringComparison.OrdinalIgnoreCase))
                {
                    typeName = "Temperature";
                }
                if (typeName.Equals("VELOCITY", StringComparison.OrdinalIgnoreCase))
                {
                    typeName = "Speed";
                }
                if (typeName.Equals("DIMENSIONLESS", StringComparison.OrdinalIgnoreCase))
                {
                    typeName = "DimLess";
                }
                if (typeName.Equals("FRACTION", StringComparison.OrdinalIgnoreCase))
                {
                    typeName = "DimLess";
                }
                if (typeName.Equals("ELECTRICVOLTAGE", StringComparison.OrdinalIgnoreCase))
                {
                    typeName = "Voltage";
                }
                if (typeName.Equals("CAPACITANCE", StringComparison.OrdinalIgnoreCase))
                {
                    typeName = "ElectricCapacity";
                }
                if (typeName.Equals("ENTHALPY", StringComparison.OrdinalIgnoreCase))
                {
                    typeName = "Spec_Energy";
                }
                // The lookup uses the original key name, not the renamed typeName.
                var type = UnitConverter.GetUnitType(unitGroup.Key.Name);
                var keyCollection = UnitProvider.Default.GetUnits(type).Keys;
                foreach (var unitName in keyCollection)
                {
                    var unit = new Unit()
                    {
                        Name = unitName,
                        SIName = System.Linq.Enumerable.First(keyCollection),
                        BracketName = "[" + unitName + "]",
                        GroupName = typeName,
                    };

                    //Create unit
                    if (!units.ContainsKey(unit.Name))
                    {
                        units.Add(unit.Name, unit);
                    }


                    //Create group
                    if (!groups.ContainsKey(typeName))
                    {
                        UnitGroup newGroup = new UnitGroup()
                        {
                            Name = typeName,
                        };
                        // The group's default unit is the first unit seen for it.
                        newGroup.DefaultUnit.Value = unit;
                        groups.Add(typeName, newGroup);
                    }
                    bool unitAlreadyInList = false;
                    foreach (var existingUnit in groups[unit.GroupName].SuitableUnits)
                    {
                        if (existingUnit.Name == unit.Name)
                        {
                            unitAlreadyInList = true;
                        }
                    }

                    //Add unit to this group (if not already exist)
                    if (!unitAlreadyInList)
                    {
                        groups[unit.GroupName].SuitableUnits.Add(unit);
                    }
                }
            }
        }
    }
}
