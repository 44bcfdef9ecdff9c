using DORDANOR.VELLELIO.Interfaces.DataTypes;
using Dordanor.Net.Physics.Units;

namespace DORDANOR.VELLELIO.Interfaces
{
    /// <summary>
    /// Provides inner- and outer- state and the exchanged heat rate
    /// </summary>
    public interface IHeatFlowExtendedRecord
    {
        /// <summary>
        /// Both temperature differences are taken as inner minus outer.
        /// </summary>
        TemperatureDifference EntryTemperatureDifference { get; }
        TemperatureDifference ExitTemperatureDifference { get; }
        Power HeatFlow { get; }
        MediumFlowStateChange Inner { get; }
        MediumFlowStateChange Outer { get; }
    }
}
