/*
 * Undo and redo contracts: an undoable object restores from a memento and returns one, the
 * extended form raises start, step, end and disprove events carrying mementos, and a caretaker
 * supplies a receiver per client.
 */
namespace DORDANOR.VELLELIO.Lab.Utilities
{
    public interface IUndoable
    {
        IMemento<IUndoable> RestoreFrom(IMemento<IUndoable> memento);
    }
    public interface IUndoableExtended : IUndoable
    {
        event Undoable UndoableEventStart;
        event Undoable UndoableEvent;
        event Undoable UndoableEventEnd;
        event Undoable UndoableEventDisprove;
    }
    public delegate void Undoable(object sender, object memento);

    public interface IUndoRedoCareTaker
    {
        IUndoable GetReciever(IUndoable client);
    }

}
