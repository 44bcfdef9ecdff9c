/*
 * Two heat transition coefficient calculators: one takes a single medium flow state, the other
 * takes a heat exchanger's inner and outer states.
 */
using Dordanor.Net.Physics.Units;
using DORDANOR.VELLELIO.Interfaces.DataTypes;

namespace DORDANOR.VELLELIO.Interfaces.SimulationMethods
{
    public interface IHeatTransitionCoefficientCalculator
    {
        HeatTransitionCoefficient Calculate(MediumFlowState mediumState);
    }

    public interface IHeatTransitionCoefficientCalculatorHeatExchanger
    {
        HeatTransitionCoefficient Calculate(MediumFlowState mediumFlowStateInner, MediumFlowState mediumFlowStateOuter);
    }
}
