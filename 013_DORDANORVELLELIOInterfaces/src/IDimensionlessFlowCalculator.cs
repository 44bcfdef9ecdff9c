using DORDANOR.VELLELIO.Interfaces.DataTypes;
using Dordanor.Net.Physics.Units;

namespace DORDANOR.VELLELIO.Interfaces
{
    /// <summary>
    /// Calculates a dimensionless number of a flow in a given geometry
    /// </summary>
    public interface IDimensionlessFlowCalculator
    {
        /// <summary>
        /// Returns a plain double computed from the state and medium, in the geometry given by
        /// these properties.
        /// </summary>
        double Calculate(MediumFlowState flowState, IVellelioMedium medium);
        Length CharacteristicLength { get; }
        Area CrossSection { get; }
    }
}
