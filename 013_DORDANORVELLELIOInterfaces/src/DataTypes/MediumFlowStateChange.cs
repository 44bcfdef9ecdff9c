using Dordanor.Net.Physics.Units;

namespace DORDANOR.VELLELIO.Interfaces.DataTypes
{
    /// <summary>
    /// Flow state change provides input (entry) and output (exit) state and conceptual middle value
    /// </summary>
    public class MediumFlowStateChange
    {
        /// <summary>
        /// Create instance from entry and exit conditions
        /// </summary>
        /// <param name="massFlow">Mass flow in the flow state</param>
        /// <param name="entryConditions">entry (inlet) conditions of the flow state</param>
        /// <param name="exitConditions">exit (outlet) conditions of the flow state</param>
        public static MediumFlowStateChange CreateFromEntryAndExitConditions(MassFlow massFlow, MediumState entryConditions, MediumState exitConditions)
        {
            // A mass flow of zero or more keeps entry as Inlet. A negative flow swaps them, so
            // Inlet holds the exit conditions and EntryOf must undo this.
            if (!(massFlow.Value < 0))
            {
                return new MediumFlowStateChange(
                    new MediumFlowState(massFlow, entryConditions),
                    new MediumFlowState(massFlow, exitConditions)
                );
            }
            else
            {
                return new MediumFlowStateChange(
                    new MediumFlowState(massFlow, exitConditions),
                    new MediumFlowState(massFlow, entryConditions)
                );
            }
        }

        /// <summary>
        /// Acquire entry state of provided flow state change
        /// </summary>
        /// <param name="transition">flow state change to get entry state from</param>
        /// <returns><see cref="MediumFlowState"/> of entry</returns>
        public static MediumFlowState EntryOf(MediumFlowStateChange transition)
        {
            // The flow counts as reversed only when both mass flows are negative; a mixed sign is
            // treated as forward.
            return transition.Inlet.MassFlow.Value < 0.0 && transition.Outlet.MassFlow.Value < 0.0 ? transition.Outlet : transition.Inlet;
        }

        /// <summary>
        /// Acquire exit state of provided flow state change
        /// </summary>
        /// <param name="transition">flow state change to get exit state from</param>
        /// <returns><see cref="MediumFlowState"/> of exit</returns>
        public static MediumFlowState ExitOf(MediumFlowStateChange transition)
        {
            // This mirrors EntryOf: with both flows negative, Inlet is the physical exit.
            return transition.Inlet.MassFlow.Value < 0.0 && transition.Outlet.MassFlow.Value < 0.0 ? transition.Inlet : transition.Outlet;
        }

        public MediumFlowStateChange(MediumFlowState inletState, MediumFlowState outletState)
        {
            Inlet = inletState;
            Outlet = outletState;
            // Mean averages each quantity arithmetically; for example, 2 and 4 kg/s give 3 kg/s,
            // and 300 and 320 K give 310 K.
            Mean = new MediumFlowState((Inlet.MassFlow + Outlet.MassFlow) / 2.0, (Inlet.Pressure + Outlet.Pressure) / 2.0, (Inlet.Temperature + Outlet.Temperature) / 2.0);
        }

        /// <summary>
        /// Readonly inlet state
        /// </summary>
        public MediumFlowState Inlet { get; }

        /// <summary>
        /// Readonly outlet state
        /// </summary>
        public MediumFlowState Outlet { get; }

        /// <summary>
        /// Conceptual middle of the state change in energetic terms
        /// </summary>
        public MediumFlowState Mean { get; }

        /// <summary>
        /// Pressure difference between outlet and inlet
        /// </summary>
        public Pressure PressureDifference => Outlet.Pressure - Inlet.Pressure;

        public override string ToString()
        {
            return $"InletState=[{Inlet}], OutletState=[{Outlet}], MidFlowState[{Mean}], PressureDifference={PressureDifference}";
        }
    }
}
