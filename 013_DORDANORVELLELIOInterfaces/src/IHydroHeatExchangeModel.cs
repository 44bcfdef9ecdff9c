using DORDANOR.VELLELIO.Interfaces.DataTypes;

namespace DORDANOR.VELLELIO.Interfaces
{
    /// <summary>
    /// Computes a converged heat-exchange state from a starting record and the two media that flow
    /// through it.
    /// </summary>
    public interface IHydroHeatExchangeModel
    {
        /// <summary>
        /// The inner and outer media must match the inner and outer sides of the record.
        /// </summary>
        HeatFlowExtendedRecord Calculate(HeatFlowExtendedRecord initialState, IVellelioMedium innerMedium, IVellelioMedium outerMedium);

        /// <summary>
        /// Storgage vector for not-converged state. Must be called to signal, that simulation time step was clompleted.
        /// </summary>
        void EndOfStep();
    }
}
