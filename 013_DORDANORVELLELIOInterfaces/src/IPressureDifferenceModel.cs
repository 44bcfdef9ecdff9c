/*
 * Turns a medium flow state and a simulation medium into a LinearTrendInfo.
 */
using DORDANOR.VELLELIO.Interfaces.DataTypes;

namespace DORDANOR.VELLELIO.Interfaces
{
    public interface IPressureDifferenceModel
    {
        LinearTrendInfo Calculate(MediumFlowState flowState, IVellelioMedium simulationMedium);        
    }
}
