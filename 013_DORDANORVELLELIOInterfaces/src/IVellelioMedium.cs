using Dordanor.Net.Physics.Units;
using DORDANOR.VELLELIO.Interfaces.DataTypes;

namespace DORDANOR.VELLELIO.Interfaces
{
    /// <summary>
    /// Property calculator for one medium, and every property is asked for by its state.
    /// </summary>
    public interface IVellelioMedium
    {
        /// <summary>
        /// Key and Name are separate strings, so a lookup must use whichever one its caller
        /// expects.
        /// </summary>
        string Key { get; }

        string Name { get; }
        
        MediumType Type { get; } 

        /// <summary>
        /// Heat capacity between two states, for heat flow across an inlet and an outlet rather
        /// than at one point.
        /// </summary>
        HeatCapacity GetHeatCapacity(MediumState entryState, MediumState exitState);
        
        HeatCapacity GetHeatCapacity(Pressure pressure, Temperature temperature);

        Density GetDensity(Pressure pressure, Temperature temperature);

        KinematicViscosity GetKinematicViscosity(Pressure pressure, Temperature temperature);

        ThermalConductivity GetThermalConductivity(Pressure pressure, Temperature temperature);

        /// <summary>
        /// Calculates Enthalpy as function of Pressure and Temperature.<br />
        /// Is used in heat flow calculations.
        /// </summary>
        /// <param name="pressure">Pressure of the medium</param>
        /// <param name="temperature">Temperature of the medium</param>
        /// <returns>Enthalpy</returns>
        Enthalpy GetEnthalpy(Pressure pressure, Temperature temperature);

        /// <summary>
        /// Calculates Temperature as function of Pressure and Enthalpy.<br />
        /// </summary>
        /// <param name="pressure">The pressure of the medium</param>
        /// <param name="enthalpy">Enthalpy of the medium</param>
        /// <returns>Temperature of the Medium</returns>
        Temperature GetTemperature(Pressure pressure, Enthalpy enthalpy);

        /// <summary>
        /// Prandtl number at the given state, which ties viscosity, heat capacity and conductivity
        /// together.
        /// </summary>
        Dimensionless GetPrandtl(Pressure pressure, Temperature temperature);
    }
}
