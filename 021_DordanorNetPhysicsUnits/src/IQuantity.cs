namespace Dordanor.Net.Physics.Units
{
    /// <summary>
    /// A physical quantity. Its value is always held in the SI unit of its type.
    /// </summary>
    public interface IQuantity
    {
        double Value { get; }
    }
}
