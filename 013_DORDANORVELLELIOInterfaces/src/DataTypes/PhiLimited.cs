/*
 * Caps a measured phi at its maximum.
 */
using Dordanor.Net.Physics.Units;

namespace DORDANOR.VELLELIO.Interfaces.DataTypes
{
    public class PhiLimited
    {
        public PhiLimited(Fraction phiMax, Fraction phiMeasured)
        {
            PhiMax = phiMax;
            PhiMeasured = phiMeasured;
        }
        public Fraction PhiMax { get; private set; }
        public Fraction PhiMeasured { get; private set; }
        public Fraction Phi
        {
            get { return IsLimited ? PhiMax : PhiMeasured; }
        }
        public bool IsLimited
        {
            // Equality counts as limited: with measured 0.9 and max 0.9, IsLimited is true and Phi
            // returns PhiMax.
            get { return PhiMeasured >= PhiMax; }
        }
    }
}
