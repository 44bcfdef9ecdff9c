namespace DORDANOR.VELLELIO.Lab.Utilities.UndoRedoFramework.Core.ObjectModel
{
    /// <summary>
    /// Records executed undoable actions together with the data needed to undo them.
    /// </summary>
    public interface IUndoRedoContext
    {
        void Add(IUndoableAction action, object undoData);
    }
}
