/*
 * Extends a medium with a pressure and temperature range check, with density and its first two
 * enthalpy derivatives at a given pressure, and with a display name built through a
 * caller-supplied translate function.
 */
using System;
using Dordanor.Net.Physics.Units;

namespace DORDANOR.VELLELIO.Interfaces
{
    public interface IVellelioMediumExtended : IVellelioMedium
    {
        bool AreParametersWithinRange(Pressure pressure, Temperature temperature);

        Density GetDensity(Pressure pressure, Enthalpy enthalpy);

        double GetDerivativeDensityByEnthalpy(Pressure pressure, Enthalpy enthalpy);

        double GetDerivative2DensityByEnthalpy(Pressure pressure, Enthalpy enthalpy);

        string RenderDisplayName(Func<string, string> translate);
    }
}
