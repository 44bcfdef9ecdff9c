using System.Collections.Generic;
using Dordanor.Net.Physics.Units;

namespace DORDANOR.VELLELIO.Interfaces
{
    /// <summary>
    /// Creates extended media for given pressures and temperatures
    /// </summary>
    public interface IExtendedMediumFactory
    {
        /// <summary>
        /// Property tables are built on the given pressure and temperature grid, using the chosen
        /// order.
        /// </summary>
        IVellelioMediumExtended CreateExtendedMedium(IVellelioMedium vellelioMedium, IEnumerable<Pressure> pressures, IEnumerable<Temperature> temperatures, ApproximationOrder2D order);
    }
}
