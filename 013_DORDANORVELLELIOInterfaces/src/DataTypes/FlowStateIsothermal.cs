/*
 * Immutable record of one isothermal flow state, holding mass flow, entry pressure, pressure drop
 * and effective temperature as readonly fields.
 */
using Dordanor.Net.Physics.Units;

namespace DORDANOR.VELLELIO.Interfaces.DataTypes
{
    public class FlowStateIsothermal
    {
        public readonly MassFlow MassFlow;
        public readonly Pressure EntryPressure;
        public readonly Pressure PressureDrop;
        public readonly Temperature EffectiveTemperature;

        /// <summary>
        /// Stores each argument as given, with no sign or range check.
        /// </summary>
        public FlowStateIsothermal(MassFlow massflow, Pressure entryPressure, 
            Pressure pressureDrop, Temperature effectiveTemperature)
        {
            MassFlow = massflow;
            EntryPressure = entryPressure;
            PressureDrop = pressureDrop;
            EffectiveTemperature = effectiveTemperature;
        }
    }
}
