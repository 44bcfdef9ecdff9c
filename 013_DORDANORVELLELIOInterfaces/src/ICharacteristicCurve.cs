namespace DORDANOR.VELLELIO.Interfaces
{
    /// <summary>
    /// Characteristic curve defined within a range of the argument
    /// </summary>
    public interface ICharacteristicCurve : IFunction1D
    {
        /// <summary>
        /// MinX and MaxX bound the defined argument range; behaviour outside it is left to the
        /// implementation.
        /// </summary>
        double GetValueSlope(double x);
        double MinX { get; }
        double MaxX { get; }
    }
}
