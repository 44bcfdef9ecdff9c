/*
 * Converts among heat flow, heat transition coefficient, phi and Nusselt number for a two-sided
 * exchanger; every conversion takes inner and outer quantities as separate arguments.
 */
using Dordanor.Net.Physics.Units;
using DORDANOR.VELLELIO.Interfaces.DataTypes;

namespace DORDANOR.VELLELIO.Interfaces.SimulationMethods
{
    public interface IHeatTransitionCoefficientConverter
    {
        /// <summary>
        /// Derives an extended coefficient from the heat flow, both heat capacity flows and the
        /// entry temperature difference over the front area.
        /// </summary>
        KaExtended CalculateHeatTransitionCoefficientFromHeatFlow(
            Area frontArea,
            HeatCapacityFlow heatCapacityFlowInner,
            HeatCapacityFlow heatCapacityFlowOuter,
            TemperatureDifference entryTemperatureDifference,
            Power heatFlow);

        Fraction CalculatePhi(
            HeatCapacityFlow heatCapacityFlowInner,
            HeatCapacityFlow heatCapacityFlowOuter,
            HeatTransitionCoefficient heatTransitionCoefficient,
            Area effectiveCrosssectionOuter);

        /// <summary>
        /// Takes the same inner and outer length and conductivity arguments as the reverse
        /// conversion below, so the two can be called with one argument set.
        /// </summary>
        Dimensionless CalculateNusseltNumberFromHeatTransitionCoefficient(
            HeatTransitionCoefficient kFluent,
            Dordanor.Net.Physics.Units.Length dInner,
            ThermalConductivity lambdaInner,
            Dordanor.Net.Physics.Units.Length dOuter,
            ThermalConductivity lambdaOuter);

        HeatTransitionCoefficient CalculateHeatTransitionCoefficientFromNusseltNumber(
            Dimensionless nusseltNumber,
            Dordanor.Net.Physics.Units.Length dInner,
            ThermalConductivity lambdaInner,
            Dordanor.Net.Physics.Units.Length dOuter,
            ThermalConductivity lambdaOuter);
    }
}
