/*
 * Immutable record comparing a measured phi with its maximum, with both mass flows and the maximum
 * and error heat flows, all set only through the constructor.
 */
using Dordanor.Net.Physics.Units;

namespace DORDANOR.VELLELIO.Interfaces.DataTypes
{
    public class PhiLimitationRecord
    {
        /// <summary>
        /// Stores every argument unchanged; nothing enforces a relation between MeasuredPhi and
        /// MaxPhi or between the two heat values.
        /// </summary>
        public PhiLimitationRecord(MassFlow massFlowInner, MassFlow massFlowOuter, Fraction maxPhi, Fraction measuredPhi, Power maxExchangedHeat, Power errorExchangedHeat)
        {
            MassFlowInner = massFlowInner;
            MassFlowOuter = massFlowOuter;
            MaxPhi = maxPhi;
            MeasuredPhi = measuredPhi;
            MaxExchangedHeat = maxExchangedHeat;
            ErrorExchangedHeat = errorExchangedHeat;
        }
        public MassFlow MassFlowInner { get; private set; } 
        public MassFlow MassFlowOuter { get; private set; }
        public Fraction MaxPhi { get; private set; }
        public Fraction MeasuredPhi { get; private set; }
        public Power MaxExchangedHeat { get; private set; }
        public Power ErrorExchangedHeat { get; private set; }
    }
}
