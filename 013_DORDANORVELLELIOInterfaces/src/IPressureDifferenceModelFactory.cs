/*
 * Creates pressure-difference models from a zeta curve and a Reynolds calculator; the
 * supporting-points overload yields the supporting-points variant.
 */
namespace DORDANOR.VELLELIO.Interfaces
{
    public interface IPressureDifferenceModelFactory
    {
        IPressureDifferenceModel CreatePressureDifferenceModel(ICharacteristicCurve zetaFunction, IReynoldsCalculator reynoldsNumberCalculator);
        IPressureDifferenceModelSupportingPoints CreatePressureDifferenceModelSupportingPoints(ICharacteristicCurveSupportingPoints zetaFunction, IReynoldsCalculator reynoldsNumberCalculator);
    }
}
