namespace DORDANOR.VELLELIO.Interfaces
{
    /// <summary>
    /// Calculates derivatives at grid points of one dimensional data
    /// </summary>
    public interface IDerivativesCalculator1D
    {
        /// <summary>
        /// Derivatives are taken at grid indices, not at arbitrary coordinates.
        /// </summary>
        double Dx(int ix);
        double Dx2(int ix);
    }
}
