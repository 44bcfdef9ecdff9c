namespace DORDANOR.VELLELIO.Interfaces
{
    /// <summary>
    /// Order of approximation for three dimensional data
    /// </summary>
    public enum ApproximationOrder3D
    {
        /// <summary>
        /// Selects trilinear or tricubic interpolation.
        /// </summary>
        TriLinear,
        TriCubic
    }
}
