namespace DORDANOR.VELLELIO.Interfaces
{
    /// <summary>
    /// Provides property calculators of media
    /// </summary>
    public interface IExtendedMediumRepository
    {
        /// <summary>
        /// Returns the property calculator for the given medium.
        /// </summary>
        IVellelioMediumExtended GetMediumPropertyCalculator(IVellelioMedium vellelioMedium);
    }
}
