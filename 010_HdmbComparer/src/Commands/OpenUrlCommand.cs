using System;
using System.Diagnostics;
using System.Windows.Input;

namespace HdmbComparer.Commands
{
    /// <summary>
    /// Opens an Url.
    /// </summary>
    public class OpenUrlCommand : ICommand
    {
        /// <summary>
        /// Determines whether the command can be executed.
        /// </summary>
        /// <param name="parameter"> Data used by the command. If the command does not require data to be passed, this object can be set to null.</param>
        /// <returns>True if this command can be executed; otherwise, false.</returns>
        public bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Executes the command logic.
        /// </summary>
        /// <param name="parameter"> Data used by the command. If the command does not require data to be passed, this object can be set to null.</param>
        public void Execute(object parameter)
        {
            if (parameter is string url)
            {
                // The string is handed to the shell, which opens it with the default associated
                // handler.
                Process.Start(url);
            }
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }
    }
}
