/*
 * The same per-cell pattern over two indices, with coefficients returned as a two-level jagged
 * array.
 */
namespace DORDANOR.VELLELIO.Interfaces
{
    public interface IInterpolatorFactory2D
    {
        IFunction2D CalculateInterpolationForCell(int ix, int iy);        
        double[][] CalculateInterpolationCoefficientsForCell(int ix, int iy);        
    }
}
