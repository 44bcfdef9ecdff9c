/*
 * Exhaust gas medium whose composition is set by five dimensionless component values and read back
 * through matching properties.
 */
using Dordanor.Net.Physics.Units;

namespace DORDANOR.VELLELIO.Interfaces
{
    /// <summary>
    /// Exhaust gas medium defined by its composition
    /// </summary>
    public interface IExhaustGasMedium : IVellelioMedium
    {
        /// <summary>
        /// Arguments come in the same order as the getters below: H2O, CO2, SO2, O2, N2.
        /// </summary>
        void SetMediumParameters(Dimensionless h2O, Dimensionless co2, Dimensionless so2, Dimensionless o2, Dimensionless n2);
        Dimensionless H2O { get; }
        Dimensionless CO2 { get; }
        Dimensionless SO2 { get; }
        Dimensionless O2 { get; }
        Dimensionless N2 { get; }
    }
}
