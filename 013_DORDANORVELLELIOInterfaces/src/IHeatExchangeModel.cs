/*
 * Heat exchange model contract: from inner and outer state changes and their media it computes
 * either an operating point with phi and flow numbers or an effective heat capacity flow.
 */
using DORDANOR.VELLELIO.Interfaces.DataTypes;
using Dordanor.Net.Physics.Units;

namespace DORDANOR.VELLELIO.Interfaces
{
    /// <summary>
    /// Model of heat exchange between inner and outer medium
    /// </summary>
    public interface IHeatExchangeModel
    {
        /// <summary>
        /// In both methods the inner arguments come before the outer ones.
        /// </summary>
        OperatingPointPhi CalculatePhi(MediumFlowStateChange flowStateChangeInner, MediumFlowStateChange flowStateChangeOuter, IVellelioMedium simulationMediumInner, IVellelioMedium simulationMediumOuter);
        HeatCapacityFlow CalculateEffectiveHeatCapacityFlow(MediumFlowStateChange flowStateChangeInner, MediumFlowStateChange flowStateChangeOuter, IVellelioMedium simulationMediumInner, IVellelioMedium simulationMediumOuter);
    }
}
