using System.Collections.Generic;

namespace DORDANOR.VELLELIO.Lab.Utilities.UndoRedoFramework.Core.ObjectModel
{
    /// <summary>
    /// A group of undoable actions mapped to their previous values; undone and redone as one
    /// action, and usable as the context the actions are recorded in.
    /// </summary>
    public interface IUndoableDictionary : IUndoableAction, IUndoRedoContext, IDictionary<IUndoableAction, object>
    {
    }
}
