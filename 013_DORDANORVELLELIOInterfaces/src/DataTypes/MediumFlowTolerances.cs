using Dordanor.Net.Physics.Units;

namespace DORDANOR.VELLELIO.Interfaces.DataTypes
{
    /// <summary>
    /// Holds optional tolerances of mass flow, pressure and temperature
    /// </summary>
    public class MediumFlowTolerances
    {
        /// <summary>
        /// A null value means no tolerance is given for that quantity.
        /// </summary>
        public readonly MassFlow? MassFlow;
        public readonly Pressure? Pressure;
        public readonly Temperature? Temperature;
        /// <summary>
        /// Create <see cref="MediumFlowTolerances"/> instances by specifying the tolerances.
        /// </summary>
        /// <param name="massFlow">Optional tolerance of mass flow</param>
        /// <param name="pressure">Optional tolerance of pressure</param>
        /// <param name="temperature">Optional tolerance of temperature</param>
        public MediumFlowTolerances(MassFlow? massFlow, Pressure? pressure, Temperature? temperature)
        {
            MassFlow = massFlow;
            Pressure = pressure;
            Temperature = temperature;
        }
    }
}
