/*
 * Contract for array-like items, adding only an element count to the base type.
 */
namespace Dordanor.HdmbLib.Interfaces
{
    public interface IHdmbArray : IHdmbBaseType
    {
        int Count { get; }
    }
}
