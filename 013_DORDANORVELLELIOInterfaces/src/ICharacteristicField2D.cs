namespace DORDANOR.VELLELIO.Interfaces
{
    /// <summary>
    /// Two dimensional characteristic field defined within a range of the arguments
    /// </summary>
    public interface ICharacteristicField2D : IFunction2D
    {
        /// <summary>
        /// These are the bounds of the defined argument ranges in x and y.
        /// </summary>
        double MinX { get; }
        double MaxX { get; }
        double MinY { get; }
        double MaxY { get; }
    }
}
