using System;
using System.Windows;
using System.Windows.Input;
using HdmbComparer.Views;
using Unity;

namespace HdmbComparer.Commands
{
    /// <summary>
    /// Opens the About dialog.
    /// </summary>
    public class OpenAboutDialogCommand : ICommand
    {
        /// <summary>
        /// Gets or sets the IUnityContainer instance.
        /// </summary>
        [Dependency]
        public IUnityContainer UnityContainer { get; set; }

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
            // The window parameter becomes the owner; any other parameter opens nothing.
            if (parameter is Window window)
            {
                var aboutDialog = UnityContainer.Resolve<AboutDialog>();
                aboutDialog.Owner = window;
                // Modeless, so repeated execution opens another instance each time.
                aboutDialog.Show();
            }
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }
    }
}
