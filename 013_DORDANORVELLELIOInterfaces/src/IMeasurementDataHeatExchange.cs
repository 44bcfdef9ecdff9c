/*
 * Groups measured heat-exchange data with the geometry, effective area, entry pressures and media
 * needed to interpret it, each given separately for the inner and outer side.
 */
using System.Collections.Generic;
using Dordanor.Net.Physics.Units;
using DORDANOR.VELLELIO.Interfaces.DataTypes;

namespace DORDANOR.VELLELIO.Interfaces
{
    public interface IMeasurementDataHeatExchange
    {
        /// <summary>
        /// Nested sequences: an outer sequence of tables, each a sequence of heat-flow records.
        /// </summary>
        IEnumerable<IEnumerable<IHeatFlowExtendedRecord>> HeatRecordTables { get; }
        FlowGeometry FlowGeometryInner { get; }
        FlowGeometry FlowGeometryOuter { get; }
        Area EffectiveHeatTransferArea { get; }
        Pressure PressureEntryInner { get; }
        Pressure PressureEntryOuter { get; }
        IVellelioMedium MeasurementMediumInner { get; }
        IVellelioMedium MeasurementMediumOuter { get; }
    }
}
