/*
 * Exposes a single Weight; T is covariant because it is marked out.
 */
namespace DORDANOR.VELLELIO.Interfaces
{
    public interface IWeightProvider<out T>
    {
        T Weight { get; }
    }
}
