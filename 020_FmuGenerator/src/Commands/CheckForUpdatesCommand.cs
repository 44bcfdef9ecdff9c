/*
 * Starts an update check through the injected update service. It is always executable and never
 * raises CanExecuteChanged.
 */
using System;
using System.Windows.Input;
using Dordanor.Diagnostics;
using FmuGenerator.Update;
using Unity;

namespace FmuGenerator.Commands
{
    public class CheckForUpdatesCommand : ICommand
    {
        [Dependency]
        public IUpdateService UpdateService { get; set; }

        #region ICommand Members

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            // this command is always executable
            return true;
        }

        public void Execute(object parameter)
        {
            // The task is not awaited, so Execute returns at its first await. The UpdateService
            // shown here catches and logs its own failures.
            UpdateService.CheckForUpdatesAsync();
        }

        #endregion
    }
}
