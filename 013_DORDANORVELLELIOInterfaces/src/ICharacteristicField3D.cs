namespace DORDANOR.VELLELIO.Interfaces
{
    /// <summary>
    /// Three dimensional characteristic field defined within a range of the arguments
    /// </summary>
    public interface ICharacteristicField3D : IFunction3D
    {
        /// <summary>
        /// These are the bounds of the defined argument ranges in x, y and z.
        /// </summary>
        double MinX { get; }
        double MaxX { get; }
        double MinY { get; }
        double MaxY { get; }
        double MinZ { get; }
        double MaxZ { get; }
    }
}
