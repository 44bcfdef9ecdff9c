using System;
using System.Windows.Input;
using HdmbComparer.Util;
using Unity;

namespace HdmbComparer.Commands
{
    /// <summary>
    /// Triggers the application update process.
    /// </summary>
    public class UpdateApplicationCommand : ICommand
    {
        /// <summary>
        /// Gets or sets the IUpdateService instance.
        /// </summary>
        [Dependency]
        public IUpdateService UpdateService { get; set; }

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
            // Fire-and-forget; completion and errors are not observed here.
            UpdateService.UpdateApplicationAsync();
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }
    }
}
