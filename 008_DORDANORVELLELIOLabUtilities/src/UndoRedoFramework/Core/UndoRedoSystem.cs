/*
 * Offers three command shapes over UndoableDelegateCommandBase: typed command data with typed undo
 * data, undo data only, or plain actions. The ValueOrDefault extensions adapt parameterless
 * delegates into the object-taking delegates the base expects. The Execute and CanExecute
 * overloads call through the ICommand interface, so every call takes the base's command path.
 */
using System;
using System.Windows;
using System.Windows.Input;
using DORDANOR.VELLELIO.Lab.Utilities.UndoRedoFramework.Core.ObjectModel;

namespace DORDANOR.VELLELIO.Lab.Utilities.UndoRedoFramework.Core
{
	// Forcing the name of the UndoableDelegateCommand class in function of the number of generics type arguments
	// (makes it easier to read when not using the optional typed arguments part

	public sealed class UndoableDelegateCommand<TCommandData, TUndoRedoData> : UndoableDelegateCommandBase<TCommandData, TUndoRedoData>
	{
		public UndoableDelegateCommand(Func<TCommandData, TUndoRedoData> execute = null, Func<TCommandData, bool> canExecute = null, 
            Func<TUndoRedoData, TUndoRedoData> undo = null, Func<TUndoRedoData, TUndoRedoData> redo = null, string name ="", IUndoRedoContext context = null)
			: base(execute, canExecute, undo, redo, name, context)
		{
		}

		public void Execute(TCommandData data)
		{
			((ICommand)this).Execute(data);
		}

		public bool CanExecute(TCommandData data)
		{
			return ((ICommand)this).CanExecute(data);
		}

        /// <summary>
        /// CurrentValue is the command object itself, not any command or undo data.
        /// </summary>
        public override object CurrentValue
        {
		    get { return this; }
        }
	}

	public sealed class UndoableDelegateCommand<TUndoRedoData> : UndoableDelegateCommandBase<object, TUndoRedoData>
	{
		/// <summary>
		/// Only execute and canExecute are wrapped to ignore the object argument; undo and redo
		/// already take TUndoRedoData and pass through unchanged.
		/// </summary>
		public UndoableDelegateCommand(Func<TUndoRedoData> execute = null, Func<bool> canExecute = null,
			Func<TUndoRedoData, TUndoRedoData> undo = null, Func<TUndoRedoData, TUndoRedoData> redo = null, string name = "", IUndoRedoContext context = null)
            : base(execute.ValueOrDefault(), canExecute.ValueOrDefault(), undo, redo, name, context)
		{
		}

		public void Execute()
		{
			((ICommand)this).Execute(null);
		}

		public bool CanExecute()
		{
            return ((ICommand)this).CanExecute(null);
		}

        public override object CurrentValue
        {
		    get { return this; }
        }
	}

	public sealed class UndoableDelegateCommand : UndoableDelegateCommandBase<object, object>
	{
		/// <summary>
		/// Every delegate is wrapped; the Action wrappers return null, so undo and redo pass null
		/// on as their data.
		/// </summary>
		public UndoableDelegateCommand(Action execute = null, Func<bool> canExecute = null, 
            Action undo = null, Action redo = null, string name = "", IUndoRedoContext context = null)
            : base(execute.ValueOrDefault(), canExecute.ValueOrDefault(), undo.ValueOrDefault(), redo.ValueOrDefault(), name, context)
		{
		}

		public void Execute()
		{
			((ICommand)this).Execute(null);
		}

		public bool CanExecute()
		{
			return ((ICommand)this).CanExecute(null);
		}

        public override object CurrentValue
        {
		    get { return this; }
        }
    }

    static class DelegateConversionExtensions
    {
        /// <summary>
        /// A null delegate stays null instead of becoming a wrapper, so the base still sees it as
        /// absent.
        /// </summary>
        public static Func<object, object> ValueOrDefault(this Action t)
        {
            if (t == null)
            {
                return null;
            }

            return o =>
            {
                t();
                return null;
            };
        }

        public static Func<object, TReturn> ValueOrDefault<TReturn>(this Func<TReturn> t)
        {
            if (t == null)
            {
                return null;
            }

            return o => t();
        }

        /// <summary>
        /// Chosen over the generic overload for a Func&lt;bool&gt;, since C# prefers the
        /// non-generic match; it yields the canExecute shape.
        /// </summary>
        public static Func<object, bool> ValueOrDefault(this Func<bool> t)
        {
            if (t == null)
            {
                return null;
            }

            return o => t();
        }
	}
}
