namespace DORDANOR.VELLELIO.Interfaces
{
    /// <summary>
    /// Two dimensional characteristic field with typed arguments and value
    /// </summary>
    public interface ICharacteristicField<TX, TY, out TZ> : ICharacteristicField2D
    {
        /// <summary>
        /// This is the same field as GetValue, but with unit-typed arguments and result.
        /// </summary>
        TZ GetTypedValue(TX x, TY y);
    }
}
