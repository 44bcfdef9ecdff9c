namespace DORDANOR.VELLELIO.Interfaces
{
    /// <summary>
    /// Method used to extrapolate beyond the supporting points
    /// </summary>
    public enum ExtrapolationMethod
    {
        /// <summary>
        /// Selects how values are produced outside the supporting points.
        /// </summary>
        Default,
        EndPoint,
        Linear2Points,
        LinearEndPoint
    }
}
