/*
 * Wraps four delegates as an ICommand that is also an IUndoableAction. Executing runs _execute and
 * records the returned undo data with the context. Whoever owns that context later passes the data
 * back into Undo or Redo. Each of those returns the data for the opposite step. Subclasses supply
 * only CurrentValue.
 */
using System;
using System.Windows.Input;

namespace DORDANOR.VELLELIO.Lab.Utilities.UndoRedoFramework.Core.ObjectModel
{
    /// <summary>
    /// A command built from delegates: execute returns the data needed to undo it, which is
    /// recorded in the context; undo and redo each return the data for the opposite step.
    /// </summary>
    public abstract class UndoableDelegateCommandBase<TCommandData, TUndoRedoData> : ICommand, IUndoableAction
    {
        private readonly Func<TCommandData, TUndoRedoData> _execute;
        private readonly Func<TCommandData, bool> _canExecute;
        private readonly Func<TUndoRedoData, TUndoRedoData> _undo;
        private readonly Func<TUndoRedoData, TUndoRedoData> _redo;
        private readonly IUndoRedoContext _context;

        protected UndoableDelegateCommandBase(Func<TCommandData, TUndoRedoData> execute, Func<TCommandData, bool> canExecute,
            Func<TUndoRedoData, TUndoRedoData> undo, Func<TUndoRedoData, TUndoRedoData> redo, string name, IUndoRedoContext context)
        {
            _execute = execute;
            _canExecute = canExecute;
            _undo = undo;
            _redo = redo;
            Name = name;
            _context = context;
        }

        public string Name { get; }

        public abstract object CurrentValue { get; }

        public event EventHandler CanExecuteChanged;

        bool ICommand.CanExecute(object parameter)
        {
            // With no canExecute delegate the command is always enabled.
            return _canExecute == null || _canExecute((TCommandData)parameter);
        }

        void ICommand.Execute(object parameter)
        {
            // With no execute delegate nothing runs and nothing is recorded. With no context the
            // undo data is dropped.
            if (_execute == null)
            {
                return;
            }

            var undoData = _execute((TCommandData)parameter);
            _context?.Add(this, undoData);
        }

        public object Undo(object data)
        {
            // A null delegate passes the data through unchanged, so the chain of undo and redo
            // data stays intact.
            return _undo == null ? data : _undo((TUndoRedoData)data);
        }

        public object Redo(object data)
        {
            return _redo == null ? data : _redo((TUndoRedoData)data);
        }
    }
}
