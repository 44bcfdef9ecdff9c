namespace DORDANOR.VELLELIO.Interfaces
{
    /// <summary>
    /// Calculates derivatives at grid points of two dimensional data
    /// </summary>
    public interface IDerivativesCalculator2D
    {
        /// <summary>
        /// First derivatives and the mixed derivative are evaluated at the grid node (ix, iy).
        /// </summary>
        double Dx(int ix, int iy);
        double Dy(int ix, int iy);
        double DxDy(int ix, int iy);
    }
}
