/*
 * Starts downloading and installing an application update through the injected update service. It
 * is always executable.
 */
using System;
using System.Windows.Input;
using FmuGenerator.Update;
using Unity;

namespace FmuGenerator.Commands
{
    public class UpdateApplicationCommand : ICommand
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
            // The task is not awaited. The UpdateService shown here reports progress and failure
            // through aggregator events, not through this call.
            UpdateService.UpdateApplicationAsync();
        }

        #endregion
    }
}
