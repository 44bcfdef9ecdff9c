/*
 * Declares per-cell interpolation along one axis, as a function object or raw coefficients.
 */
namespace DORDANOR.VELLELIO.Interfaces
{
    public interface IInterpolatorFactory1D
    {
        IFunction1D CalculateInterpolationForCell(int ix);            
        double[] CalculateInterpolationCoefficientsForCell(int ix);        
    }
}
