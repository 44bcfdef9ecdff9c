/*
 * A Nusselt calculator built from measurements that also lists the measured records needing phi
 * limitation.
 */
using System.Collections.Generic;
using DORDANOR.VELLELIO.Interfaces.DataTypes;

namespace DORDANOR.VELLELIO.Interfaces
{
    public interface INusseltCalculatorBasedOnMeasurementData : INusseltCalculator
    {
        IReadOnlyList<PhiLimitationRecord> MeasuredHeatExchangeDataRequiringPhiLimitation { get; }
    }
}
