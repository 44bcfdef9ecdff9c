/*
 * An extended medium whose absolute humidity can also be written; the 'new' property adds a setter
 * alongside the inherited getter.
 */
using Dordanor.Net.Physics.Units;

namespace DORDANOR.VELLELIO.Interfaces
{
    public interface IVellelioMediumAirSimple : IVellelioMediumExtended, IReadOnlyAbsoluteHumidityProvider
    {
        new Fraction AbsoluteHumidity { set; }
    }
}
