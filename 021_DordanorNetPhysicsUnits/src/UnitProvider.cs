/*
 * Holds, for each quantity type, a table from unit name to a conversion into the type's first
 * unit, plus the name of that first unit as the display unit. The private constructor fills both
 * tables once through Add, so the shared Default instance is complete before any caller can reach
 * it, and nothing outside can add units. Each Add call takes alternating name and factor
 * arguments. Format prints a quantity's stored Value followed by the display unit and converts
 * nothing.
 */
using System;
using System.Collections.Generic;

namespace Dordanor.Net.Physics.Units
{
    /// <summary>
    /// The units known for each quantity type. The first unit of each type is its SI unit, in
    /// which the quantity's Value is held and which is shown as its display unit.
    /// </summary>
    public class UnitProvider
    {
        public static UnitProvider Default { get; } = new UnitProvider();

        /// <summary>
        /// Each type has its own inner dictionary keyed by unit name. Adding a type twice, or a
        /// name twice within one type, makes Dictionary.Add throw while Default is being built, so
        /// the type fails to initialize.
        /// </summary>
        private readonly Dictionary<Type, Dictionary<string, UnitConversion>> _units = new Dictionary<Type, Dictionary<string, UnitConversion>>();
        private readonly Dictionary<Type, string> _displayUnits = new Dictionary<Type, string>();

        private UnitProvider()
        {
            const double fahrenheitToKelvinFactor = 5.0 / 9.0;
            Add<Pressure>("Pa", 1, "kPa", 1e3, "MPa", 1e6, "bar", 1e5, "mbar", 1e2, "hPa", 1e2, "psi", 6894.757293168);
            // Temperature needs an offset as well as a factor, so °C and °F are given as
            // UnitConversion objects. 459.67 × 5/9 ≈ 255.37 is the kelvin value of 0 °F.
            Add<Temperature>("K", 1, "°C", new UnitConversion(1, 273.15), "°F", new UnitConversion(fahrenheitToKelvinFactor, 459.67 * fahrenheitToKelvinFactor));
            // A temperature step needs no offset. A step of 1 °C equals 1 K and a step of 1 °F
            // equals 5/9 K, so plain factors are enough.
            Add<TemperatureDifference>("K", 1, "°C", 1, "°F", fahrenheitToKelvinFactor);
            // For example, 1 t/h is 1000 kg / 3600 s = 1/3.6 kg/s.
            Add<MassFlow>("kg/s", 1, "kg/h", 1 / 3600.0, "kg/min", 1 / 60.0, "g/s", 1e-3, "t/h", 1 / 3.6);
            Add<VolumeFlow>("m^3/s", 1, "m^3/h", 1 / 3600.0, "l/s", 1e-3, "l/min", 1e-3 / 60, "l/h", 1e-3 / 3600);
            Add<Power>("W", 1, "kW", 1e3, "MW", 1e6);
            Add<Dimensionless>("–", 1);
            // Fraction reuses the name "–" from Dimensionless without a clash, because each type
            // has its own inner dictionary.
            Add<Fraction>("–", 1, "%", 1e-2, "‰", 1e-3);
            Add<MixingRatio>("kg/kg", 1, "g/kg", 1e-3);
            Add<Length>("m", 1, "mm", 1e-3, "cm", 1e-2, "km", 1e3);
            Add<Area>("m^2", 1, "mm^2", 1e-6, "cm^2", 1e-4);
            Add<Volume>("m^3", 1, "l", 1e-3, "cm^3", 1e-6);
            Add<Time>("s", 1, "ms", 1e-3, "min", 60, "h", 3600, "d", 86400);
            Add<Velocity>("m/s", 1, "km/h", 1 / 3.6);
            Add<Acceleration>("m/s^2", 1);
            Add<Angle>("rad", 1, "°", Math.PI / 180);
            Add<Revolution>("1/s", 1, "1/min", 1 / 60.0);
            Add<Frequency>("Hz", 1, "kHz", 1e3);
            Add<Mass>("kg", 1, "g", 1e-3, "t", 1e3);
            Add<Density>("kg/m^3", 1, "g/cm^3", 1e3);
            Add<SpecificVolume>("m^3/kg", 1, "l/kg", 1e-3);
            Add<Force>("N", 1, "kN", 1e3);
            Add<Torque>("N m", 1);
            Add<Energy>("J", 1, "kJ", 1e3, "MJ", 1e6, "Wh", 3600, "kWh", 3.6e6);
            Add<Enthalpy>("J/kg", 1, "kJ/kg", 1e3);
            Add<HeatCapacity>("J/(kg K)", 1, "kJ/(kg K)", 1e3);
            Add<VolumetricHeatCapacity>("J/(m^3 K)", 1, "kJ/(m^3 K)", 1e3);
            Add<HeatCapacityFlow>("W/K", 1, "kW/K", 1e3);
            Add<HeatTransitionCoefficient>("W/(m^2 K)", 1, "kW/(m^2 K)", 1e3);
            Add<ThermalConductivity>("W/(m K)", 1);
            Add<ThermalResistance>("K/W", 1);
            Add<ThermalResistanceCoefficient>("m^2 K/W", 1);
            Add<PowerDensity>("W/m^2", 1, "kW/m^2", 1e3);
            Add<MassFluxDensity>("kg/(m^2 s)", 1);
            Add<DynamicViscosity>("Pa s", 1, "mPa s", 1e-3);
            Add<KinematicViscosity>("m^2/s", 1, "mm^2/s", 1e-6);
            // 1 g/kWh is 1e-3 kg per 3.6e6 J.
            Add<SpecificConsumption>("kg/J", 1, "g/kWh", 1e-3 / 3.6e6);
            Add<Emission>("kg/m", 1, "g/km", 1e-6);
            Add<ElectricVoltage>("V", 1, "mV", 1e-3, "kV", 1e3);
            Add<ElectricCurrent>("A", 1, "mA", 1e-3);
            Add<ElectricResistance>("Ω", 1, "mΩ", 1e-3);
            Add<ElectricCharge>("C", 1, "Ah", 3600, "mAh", 3.6);
            Add<Capacitance>("F", 1, "mF", 1e-3, "µF", 1e-6);
            Add<ElectricEntropy>("V/K", 1, "mV/K", 1e-3);
        }

        /// <summary>
        /// Each quantity type with its display unit, in a fixed order.
        /// </summary>
        public IReadOnlyDictionary<Type, string> DisplayUnits => _displayUnits;

        /// <summary>
        /// The units of a quantity type, keyed by unit name, the SI unit first.
        /// </summary>
        public IReadOnlyDictionary<string, UnitConversion> GetUnits(Type quantityType) => _units[quantityType];

        /// <summary>
        /// A type that was never added makes the dictionary indexer throw KeyNotFoundException;
        /// GetUnits does the same.
        /// </summary>
        public string GetDisplayUnit(Type quantityType) => _displayUnits[quantityType];

        /// <summary>
        /// Value is printed as stored, with no conversion, using the current culture's number
        /// format. For example, a Pressure holding 101325 gives "101325 Pa".
        /// </summary>
        internal static string Format(IQuantity quantity) => $"{quantity.Value} {Default.GetDisplayUnit(quantity.GetType())}";

        // Units come as name/factor (or name/conversion) pairs; the first is the SI unit.
        private void Add<T>(params object[] unitsAndFactors) where T : IQuantity
        {
            var units = new Dictionary<string, UnitConversion>();
            // Arguments must come in name/value pairs. With an odd count, the last name has no
            // value, and reading i + 1 throws IndexOutOfRangeException.
            for (int i = 0; i < unitsAndFactors.Length; i += 2)
            {
                units.Add((string)unitsAndFactors[i], unitsAndFactors[i + 1] as UnitConversion ?? new UnitConversion(Convert.ToDouble(unitsAndFactors[i + 1])));
            }
            _units.Add(typeof(T), units);
            // The display unit is the first name in the list. It is only recorded once the unit
            // table has been added without throwing.
            _displayUnits.Add(typeof(T), (string)unitsAndFactors[0]);
        }
    }
}
