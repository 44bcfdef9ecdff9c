/*
 * Lists spline kinds with explicit values 0 through 9; renumbering them changes what stored
 * integers mean.
 */
namespace DORDANOR.VELLELIO.Interfaces
{
    public enum SplineType
    {
        ImslShape = 0,
        ImslAkima = 1,
        ImslInterpolate = 2,
        ImslSmooth = 3,
        ImslBsLeastSquares = 4,
        LeastSquares1 = 5,
        LeastSquares2 = 6,
        LeastSquares3 = 7,
        LeastSquares4 = 8,
        Linear = 9
    }
}
