namespace DORDANOR.VELLELIO.Interfaces
{
    /// <summary>
    /// Order of approximation for two dimensional data
    /// </summary>
    public enum ApproximationOrder2D
    {
        /// <summary>
        /// Selects bilinear or bicubic interpolation.
        /// </summary>
        BiLinear,
        BiCubic
    }
}
