/*
 * Maps an inner and an outer dimensionless flow number to a Nusselt number and exposes the range
 * each input is declared for.
 */
namespace DORDANOR.VELLELIO.Interfaces
{
    public interface INusseltCalculator
    {
        /// <param name="dimlessFlowNumberInner">unitless</param>
        /// <param name="dimlessFlowNumberOuter">unitless</param>
        /// <returns>unitless</returns>
        double Calculate(double dimlessFlowNumberInner, double dimlessFlowNumberOuter);

        /// <summary>
        /// Each input has its own min/max pair, the inner one here and the outer one below.
        /// </summary>
        double DimensionlessFlowNumberInnerMin { get; }
        double DimensionlessFlowNumberInnerMax { get; }

        double DimensionlessFlowNumberOuterMin { get; }
        double DimensionlessFlowNumberOuterMax { get; }
    }
}
