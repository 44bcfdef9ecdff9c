using Dordanor.Net.Physics.Units;

namespace DORDANOR.VELLELIO.Interfaces.DataTypes
{
    public class HeatFlowMeasurementRecord 
    {
        private readonly MassFlow _massFlowOuter;
        private readonly Temperature _entryTemperatureInner;
        private readonly Temperature _entryTemperatureOuter;
        private readonly Power _exchangedHeat;

        public MassFlow MassFlowOuter { get { return _massFlowOuter; } }
        public Temperature EntryTemperatureInner { get { return _entryTemperatureInner; } }
        public Temperature EntryTemperatureOuter { get { return _entryTemperatureOuter; } }
        public Power ExchangedHeat { get { return _exchangedHeat; } }

        public HeatFlowMeasurementRecord(MassFlow massFlowOuter, Temperature entryTemperatureInner, 
                                    Temperature entryTemperatureOuter, Power exchangedHeat)
        {
            _massFlowOuter = massFlowOuter;
            _entryTemperatureInner = entryTemperatureInner;
            _entryTemperatureOuter = entryTemperatureOuter;
            // The heat is stored as a magnitude; its sign is rebuilt in GetHeatFlow from the entry
            // temperatures, so -5 W is stored as 5 W.
            _exchangedHeat = exchangedHeat.Value >= 0.0 ? exchangedHeat : new Power(-exchangedHeat.Value);
        }

        /// <summary>
        /// Entry temperature difference between inner and outer temperatures
        /// </summary>
        public TemperatureDifference EntryTemperatureDifference
        {
            get { return EntryTemperatureInner - EntryTemperatureOuter; }
        }

        /// <summary>
        /// Gets the heat flow of heat exchanger on the specified side
        /// positive value for heat input, negative value for heat output
        /// </summary>
        /// <param name="side">Side of heat exchanger for which the measurement has been performed</param>
        /// <returns>Heat flow on the specified side, value is positive for heat input and negative value for heat output</returns>
        public Power GetHeatFlow(HeatExchangerSide side)
        {
            // Any side other than Inner is handled as the outer side.
            switch (side)
            {
                case HeatExchangerSide.Inner:
                    // A hotter inner entry makes the value positive; if the entry temperatures are
                    // equal, this case returns the negative value.
                    return EntryTemperatureInner > EntryTemperatureOuter 
                        ? ExchangedHeat
                        : new Power(-ExchangedHeat.Value);
                default:
                    // The outer side is the mirror of the inner side: a hotter inner entry gives a
                    // negative outer value.
                    return EntryTemperatureInner > EntryTemperatureOuter
                        ? new Power(-ExchangedHeat.Value)
                        : ExchangedHeat;
            }
        }
    }
}
