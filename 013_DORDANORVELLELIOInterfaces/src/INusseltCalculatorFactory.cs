/*
 * Builds Nusselt calculators from a 2D characteristic field, or from a supporting-points field,
 * which yields the supporting-points variant.
 */
namespace DORDANOR.VELLELIO.Interfaces
{
    public interface INusseltCalculatorFactory
    {
        INusseltCalculator CreateNusseltCalculatorFunction(ICharacteristicField2D characteristicField);

        INusseltCalculatorSupportingPoints CreateNusseltCalculatorFunctionSupportingPoints(
            ICharacteristicFieldSupportingPoints characteristicField);
    }
}
