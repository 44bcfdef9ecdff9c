namespace DORDANOR.VELLELIO.Interfaces
{
    /// <summary>
    /// Calculates derivatives at grid points of three dimensional data
    /// </summary>
    public interface IDerivativesCalculator3D
    {
        /// <summary>
        /// Gives first derivatives and all mixed derivatives up to DxDyDz at the grid node (ix, iy,
        /// iz).
        /// </summary>
        double Dx(int ix, int iy, int iz);
        double Dy(int ix, int iy, int iz);
        double Dz(int ix, int iy, int iz);
        double DxDy(int ix, int iy, int iz);
        double DxDz(int ix, int iy, int iz);
        double DyDz(int ix, int iy, int iz);
        double DxDyDz(int ix, int iy, int iz);
    }
}
