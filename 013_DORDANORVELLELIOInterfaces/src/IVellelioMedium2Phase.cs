using Dordanor.Net.Physics.Units;

namespace DORDANOR.VELLELIO.Interfaces
{
    /// <summary>
    /// Two-phase medium whose state is set by pressure and enthalpy, since temperature alone cannot
    /// fix the state inside the two-phase region.
    /// </summary>
    public interface IVellelioMedium2Phase : IVellelioMedium
    {
        /// <summary>
        /// The minimum allowed pressure in UnitPressure
        /// </summary>
        Pressure MinPressure { get; }

        /// <summary>
        /// The maximum allowed pressure in UnitPressure
        /// </summary>
        Pressure MaxPressure { get; }

        /// <summary>
        /// The mininum allowed enthalpy in UnitEnthalpy
        /// </summary>
        Enthalpy MinEnthalpy { get; }

        /// <summary>
        /// The maximum allowed enthalpy in UnitEnthalpy
        /// </summary>
        Enthalpy MaxEnthalpy { get; }

        /// <summary>
        /// Pressure at the critical point in UnitPressure.
        /// </summary>
        Pressure CriticalPointPressure { get; }

        /// <summary>
        /// Enthalpy at the critical point in UnitEnthalpy.
        /// </summary>
        Enthalpy CriticalPointEnthalpy { get; }

        /// <summary>
        /// Total enthalpy of the medium (two-phase fluid) calculated from pressure, temperature, and gasFraction.
        /// </summary>
        /// <param name="pressure">Pressure of the medium in Pa</param>
        /// <param name="temperature">Temperature of the medium in K</param>
        /// <param name="gasFraction">Fraction of gas [0..1]</param>
        /// <returns>Total enthalpy in J/kg</returns>
        Enthalpy GetEnthalpy(Pressure pressure, Temperature temperature,Fraction gasFraction);

        /// <summary>
        /// These overloads take enthalpy, so they stay defined where temperature is constant during
        /// a phase change.
        /// </summary>
        HeatCapacity GetHeatCapacity(Pressure pressure, Enthalpy enthalpy);

        Density GetDensity(Pressure pressure, Enthalpy enthalpy);

        KinematicViscosity GetKinematicViscosity(Pressure pressure,Enthalpy enthalpy);

        ThermalConductivity GetThermalConductivity(Pressure pressure, Enthalpy enthalpy);

        /// <summary>
        /// Saturation temperature at the given pressure, which splits the liquid, two-phase and
        /// vapour ranges.
        /// </summary>
        Temperature GetBoilingTemperature(Pressure pressure);
    }
}
