using Dordanor.Net.Physics.Units;

namespace DORDANOR.VELLELIO.Interfaces.DataTypes
{
    /// <summary>
    /// Operating point of a heat exchanger
    /// providing intuitive phi and reynolds/nusselt numbers
    /// </summary>
    public class OperatingPointPhi
    {
        /// <summary>
        /// Values are only stored, with no range check on phi.
        /// </summary>
        private readonly Fraction _phi;
        private readonly Dimensionless _reynoldsNumberInner;
        private readonly Dimensionless _reynoldsNumberOuter;
        private readonly Dimensionless _nusseltNumber;
        /// <summary>
        /// Create immutable instance of this class. Consider it to be readonly
        /// </summary>
        /// <param name="phi">Phi factor of HX</param>
        /// <param name="reynoldsNumberInner">Reynolds number in inner channel</param>
        /// <param name="reynoldsNumberOuter">Reynolds number in outer channel</param>
        /// <param name="nusseltNumber">Nusselt number</param>
        public OperatingPointPhi(Fraction phi, Dimensionless reynoldsNumberInner, Dimensionless reynoldsNumberOuter, Dimensionless nusseltNumber)
        {
            _phi = phi;
            _reynoldsNumberInner = reynoldsNumberInner;
            _reynoldsNumberOuter = reynoldsNumberOuter;
            _nusseltNumber = nusseltNumber;
        }

        public Fraction Phi
        {
            get { return _phi; }
        }

        public Dimensionless ReynoldsNumberInner
        {
            get { return _reynoldsNumberInner; }
        }

        public Dimensionless ReynoldsNumberOuter
        {
            get { return _reynoldsNumberOuter; }
        }

        public Dimensionless NusseltNumber
        {
            get { return _nusseltNumber; }
        }
    }
}
