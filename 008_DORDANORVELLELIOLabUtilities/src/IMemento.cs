/*
 * Memento contract whose Restore takes a target and returns a memento of the same type.
 */
namespace DORDANOR.VELLELIO.Lab.Utilities
{
    public interface IMemento<T>
    {
        IMemento<T> Restore(T target);
    }
}
