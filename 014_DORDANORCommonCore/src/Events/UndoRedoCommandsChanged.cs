/*
 * Prism event carrying the current undo and redo command pair, so subscribers can rebind to
 * whichever commands are now active.
 */
using System.Windows.Input;
using Prism.Events;

namespace DORDANOR.Common.Core.Events
{
    public class UndoRedoCommands
    {
        public ICommand UndoCommand;
        public ICommand RedoCommand;

        public UndoRedoCommands(ICommand undoCommand, ICommand redoCommand)
        {
            this.UndoCommand = undoCommand;
            this.RedoCommand = redoCommand;
        }
    }

    public class UndoRedoCommandsChangedEvent : PubSubEvent<UndoRedoCommands>
    {
    }
}
