/*
 * ICommand implementations that delegate execution and availability to supplied delegates. A
 * missing availability check means the command is always executable. CanExecuteChanged is wired to
 * CommandManager.RequerySuggested, so WPF re-queries the commands after input events instead of
 * the command raising the event itself.
 */
using System;
using System.Windows.Input;

namespace DORDANOR.VELLELIO.Lab.Utilities
{
    /// <summary>
    /// A command whose sole purpose is to relay its functionality to other
    /// objects by invoking delegates. The default return value for the CanExecute
    /// method is 'true'.
    /// </summary>
    public class RelayCommand : ICommand
    {
        #region Fields

        readonly Action<object> _execute;
        readonly Predicate<object> _canExecute;

        #endregion // Fields

        #region Constructors

        public RelayCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            if (execute == null)
                throw new ArgumentNullException("execute");

            _execute = execute;
            _canExecute = canExecute;
        }
        #endregion // Constructors

        #region ICommand Members


        public bool CanExecute(object parameter)
        {
            // A null predicate means the command is always enabled.
            return _canExecute == null || _canExecute(parameter);
        }

        /// <summary>
        /// Handlers are attached to the global CommandManager event, not stored here. Remove has to
        /// be called with the same delegate for the handler to be detached.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }



        public void Execute(object parameter)
        {
            _execute(parameter);
        }

        #endregion // ICommand Members
    }

    /// <summary>
    /// Typed variant: the object-based ICommand members check the parameter's runtime type before
    /// calling the typed delegates.
    /// </summary>
    public class RelayCommand<T> : ICommand
    {
        #region Fields

        readonly Action<T> _execute;
        readonly Func<T,bool> _canExecute;

        #endregion // Fields

        #region Constructors

        public RelayCommand(Action<T> execute)
            : this(execute, null)
        {
        }

        public RelayCommand(Action<T> execute, Func<T,bool> canExecute)
        {
            if (execute == null)
                throw new ArgumentNullException("execute");

            _execute = execute;
            _canExecute = canExecute;
        }
        #endregion // Constructors

        #region ICommand Members


        public bool CanExecute(T parameter)
        {
            return _canExecute == null || _canExecute(parameter);
        }

        public bool CanExecute(object parameter)
        {
            // A parameter that is not a T, null included, is reported as executable, even though
            // Execute will then do nothing with it.
            return !(parameter is T) || CanExecute((T)parameter);
        }

        public void Execute(object parameter)
        {
            // Parameters of any other type are silently ignored.
            if (parameter is T)
                Execute((T)parameter);
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }



        public void Execute(T parameter)
        {
            _execute(parameter);
        }

        #endregion // ICommand Members
    }
}
