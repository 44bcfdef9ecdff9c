using Dordanor.Net.Physics.Units;
using DORDANOR.VELLELIO.Interfaces.DataTypes;

namespace DORDANOR.VELLELIO.Interfaces
{
    /// <summary>
    /// Air medium whose properties also depend on humidity; the overloads without humidity use the
    /// values set through SetMediumParameters.
    /// </summary>
    public interface IVellelioMediumAir : IVellelioMedium, IReadOnlyAbsoluteHumidityProvider
    {
        /// <summary>
        /// Sets the reference state; humidity is a plain double here, unlike the Fraction overloads
        /// below.
        /// </summary>
        void SetMediumParameters(Pressure pressure, Temperature temperature, double humidity);

        /// <summary>
        /// Variable: Pressure change can be calculated with UnitMetricConverter.Pressure.Change
        /// </summary>
        Pressure ReferencePressure { get; }
        
        /// <summary>
        /// Variable: Pressure change can be calculated with UnitMetricConverter.Temperature.Change (which is practically the same as Difference)
        /// </summary>
        Temperature ReferenceTemperature { get; }
        
        /// <summary>
        /// Dimensionless value in range [0..1]
        /// </summary>
        Dimensionless RelativeHumidity { get; }

        /// <summary>
        /// These overloads take absolute humidity for each call instead of the stored value.
        /// </summary>
        HeatCapacity GetHeatCapacity(MediumState entryState, MediumState exitState, Fraction absoluteHumidity);

        HeatCapacity GetHeatCapacity(Pressure pressure, Temperature temperature, Fraction absoluteHumidity);

        Density GetDensity(Pressure pressure, Temperature temperature, Fraction absoluteHumidity);

        KinematicViscosity GetKinematicViscosity(Pressure pressure, Temperature temperature, Fraction absoluteHumidity);

        ThermalConductivity GetThermalConductivity(Pressure pressure, Temperature temperature, Fraction absoluteHumidity);

        Enthalpy GetEnthalpy(Pressure pressure, Temperature temperature, Fraction absoluteHumidity);

        /// <summary>
        /// Inverse of GetEnthalpy; both calls need the same humidity to give a consistent round
        /// trip.
        /// </summary>
        Temperature GetTemperature(Pressure pressure, Enthalpy enthalpy, Fraction absoluteHumidity);

        Dimensionless GetPrandtl(Pressure pressure, Temperature temperature, Fraction absoluteHumidity);        
    }
}
