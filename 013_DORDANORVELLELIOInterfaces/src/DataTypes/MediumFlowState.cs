using Dordanor.Net.Physics.Units;

namespace DORDANOR.VELLELIO.Interfaces.DataTypes
{
    /// <summary>
    /// Medium state defined in energetic terms, included flow
    /// </summary>
    public class MediumFlowState : MediumState
    {
        private readonly MassFlow _massFlow;
        /// <summary>
        /// Parametric constructor for <see cref="MediumFlowState"/>. 
        /// To achieve immutability, the constructor initializes all the properties to be 
        /// used as elements of the state in energetic terms
        /// </summary>
        /// <param name="massFlow">This element is only available in MediumFlowState and represents the mass flow</param>
        /// <param name="pressure">Pressure in the state of medium</param>
        /// <param name="temperature">Temperature in the state of medium</param>
        public MediumFlowState(MassFlow massFlow,Pressure pressure,Temperature temperature):base(pressure,temperature)
        {
            // The mass flow is stored with its sign; a negative value marks reversed flow for
            // MediumFlowStateChange.
            _massFlow = massFlow;
        }
        /// <summary>
        /// Useful overloaded contructor for usage along with the <see cref="MediumState"/> class definition
        /// </summary>
        /// <param name="massFlow">The mass flow associated with the state</param>
        /// <param name="mediumState">Medium state</param>
        public MediumFlowState(MassFlow massFlow, MediumState mediumState) : base(mediumState.Pressure, mediumState.Temperature)
        {
            // Only pressure and temperature are copied from mediumState, and a null mediumState
            // throws here.
            _massFlow = massFlow; 
        }
        /// <summary>
        /// <see cref="Dordanor.Net.Physics.Units.MassFlow"/> <see cref="Quantity"/> parameter
        /// </summary>
        public MassFlow MassFlow
        {
            get { return _massFlow; }
        }

        public override string ToString()
        {
            // The base text is appended after the mass flow, giving "MassFlow=..., Pressure=...,
            // Temperature=...".
            return $"MassFlow={MassFlow}, " + base.ToString();
        }
    }
}
