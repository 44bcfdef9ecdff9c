/*
 * Adds a mixture ratio to a medium, set as a double and read back as a Fraction.
 */
using Dordanor.Net.Physics.Units;

namespace DORDANOR.VELLELIO.Interfaces
{
    public interface IMixedMedium : IVellelioMedium
    {
        void SetMixtureRatio(double mixtureRatio);

        Fraction MixtureRatio { get; }
    }
}
