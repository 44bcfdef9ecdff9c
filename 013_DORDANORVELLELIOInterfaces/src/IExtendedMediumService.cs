/*
 * Combines creating and looking up extended media with mixing simple air media into a target
 * medium.
 */
using System.Collections.Generic;
using Dordanor.Net.Physics.Units;

namespace DORDANOR.VELLELIO.Interfaces
{
    /// <summary>
    /// Service for creating, providing and mixing extended media
    /// </summary>
    public interface IExtendedMediumService : IExtendedMediumFactory, IExtendedMediumRepository
    {
        /// <summary>
        /// Takes the source media and their mass flows as two separate sequences.
        /// </summary>
        IVellelioMediumExtended GetMixedMedium(IVellelioMediumExtended targetMedium, IEnumerable<IVellelioMediumAirSimple> sourceMedia, IEnumerable<MassFlow> sourceMassFlows);
        IVellelioMediumExtended GetMediumPropertyCalculator2Parametric(IVellelioMedium vellelioMedium);
    }
}
