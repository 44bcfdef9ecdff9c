/*
 * Tests unit conversion as two steps through SI: a group name resolves to a quantity type, a value
 * goes from its source unit to SI, then from SI to the target unit. Unknown groups and units from
 * another group must fail visibly, and each group's display unit must be its SI unit.
 */
using System.Linq;
using Dordanor.Net.Physics.Units;
using Xunit;

namespace PhysicsUnits.Tests
{
    // The conversion rules VizUnitManager (006) relies on: group name -> type, source unit -> SI -> target unit.
    public class UnitConversionTests
    {
        /// <summary>
        /// A failure in either step yields NaN, which the NaN assertions rely on.
        /// </summary>
        private static double Convert(double value, string group, string from, string to)
        {
            var type = UnitConverter.GetUnitType(group);
            return UnitConverter.ConvertValueToTargetUnit(UnitConverter.ConvertValueToSiUnit(value, from, type), to, type);
        }

        /// <summary>
        /// Temperature uses an offset: 25 °C + 273.15 = 298.15 K. TemperatureDifference uses only
        /// the factor: 10 °C = 10 K, and 18 °F × 5/9 = 10 K. Likewise 3600 kg/h = 1 kg/s = 1000
        /// g/s, and 60 l/min = 0.001 m³/s = 3.6 m³/h.
        /// </summary>
        [Theory]
        [InlineData(25.0, "Temperature", "°C", "K", 298.15)]
        [InlineData(212.0, "Temperature", "°F", "°C", 100.0)]
        [InlineData(10.0, "TemperatureDifference", "°C", "K", 10.0)]
        [InlineData(18.0, "TemperatureDifference", "°F", "K", 10.0)]
        [InlineData(1.5, "Pressure", "bar", "kPa", 150.0)]
        [InlineData(3600.0, "MassFlow", "kg/h", "g/s", 1000.0)]
        [InlineData(50.0, "Fraction", "%", "–", 0.5)]
        [InlineData(60.0, "VolumeFlow", "l/min", "m³/h", 3.6)]
        public void L5_Convert_UsesFactorsAndOffsets(double value, string group, string from, string to, double expected)
        {
            Assert.Equal(expected, Convert(value, group, from, to), 9);
        }

        [Fact]
        public void L5_UnknownGroupGivesNullType_UnitOfAnotherGroupGivesNaN()
        {
            Assert.Null(UnitConverter.GetUnitType("NoSuchGroup"));
            // "bar" is unknown to Temperature, which breaks the first step; "K" is unknown to
            // Pressure, which breaks the second.
            Assert.True(double.IsNaN(Convert(1.0, "Temperature", "bar", "K")));
            Assert.True(double.IsNaN(Convert(1.0, "Pressure", "bar", "K")));
        }

        [Fact]
        public void L5_EveryGroupListsItsSiUnitFirst_AsDisplayUnitAndInToString()
        {
            // For each group, its display unit must be the first unit listed and must have factor
            // 1 and offset 0, which makes it the SI unit.
            foreach (var pair in UnitProvider.Default.DisplayUnits)
            {
                var units = UnitProvider.Default.GetUnits(UnitConverter.GetUnitType(pair.Key.Name));
                Assert.Equal(pair.Value, units.Keys.First());
                Assert.Equal(1.0, units[pair.Value].Factor);
                Assert.Equal(0.0, units[pair.Value].Offset);
            }
            Assert.Equal("K", UnitProvider.Default.GetDisplayUnit(typeof(Temperature)));
            Assert.EndsWith(" K", new Temperature(300).ToString());
        }
    }
}
