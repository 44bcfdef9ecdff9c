using Dordanor.Net.Physics.Units;

namespace DORDANOR.VELLELIO.Interfaces.DataTypes
{
    /// <summary>
    /// KA value with conceptual phi more closer to physical limits, provides also flag if the phi is limited by the physical limits
    /// </summary>
    public class KaExtended
    {
        /// <summary>
        /// The KA value and the phi limitation are only paired here; nothing checks that they are
        /// consistent.
        /// </summary>
        public KaExtended(HeatTransitionCoefficient kA, PhiLimited phiLimited)
        {
            Ka = kA;
            PhiLimited = phiLimited;
        }

        public HeatTransitionCoefficient Ka { get; private set; }
        public PhiLimited PhiLimited { get; private set; }
    }
}
