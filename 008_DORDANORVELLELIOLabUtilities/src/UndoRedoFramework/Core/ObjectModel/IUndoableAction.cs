namespace DORDANOR.VELLELIO.Lab.Utilities.UndoRedoFramework.Core.ObjectModel
{
    /// <summary>
    /// An action that can be undone and redone. Undo and Redo take the data recorded for the step
    /// and return the data for the opposite step.
    /// </summary>
    public interface IUndoableAction
    {
        string Name { get; }

        object CurrentValue { get; }

        object Undo(object data);

        object Redo(object data);
    }
}
