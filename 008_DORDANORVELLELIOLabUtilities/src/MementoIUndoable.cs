/*
 * A memento that restores by handing itself to the target's RestoreFrom and returning its result.
 */
namespace DORDANOR.VELLELIO.Lab.Utilities {
    public class MementoIUndoable : IMemento<IUndoable> {
        public IMemento<IUndoable> Restore(IUndoable target) {
            return target.RestoreFrom(this);
        }
    }
}
