/*
 * Read-only access to an absolute humidity, exposed as a Fraction.
 */
using Dordanor.Net.Physics.Units;

namespace DORDANOR.VELLELIO.Interfaces
{
    public interface IReadOnlyAbsoluteHumidityProvider
    {
        Fraction AbsoluteHumidity { get; }
    }
}
