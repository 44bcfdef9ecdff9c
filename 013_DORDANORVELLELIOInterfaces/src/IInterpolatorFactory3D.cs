/*
 * The three-index variant: a cell addressed by ix, iy and iz yields a three-level jagged
 * coefficient array.
 */
namespace DORDANOR.VELLELIO.Interfaces
{
    public interface IInterpolatorFactory3D
    {
        IFunction3D CalculateInterpolationForCell(int ix, int iy, int iz);        
        double[][][] CalculateInterpolationCoefficientsForCell(int ix, int iy, int iz);
    }
}
