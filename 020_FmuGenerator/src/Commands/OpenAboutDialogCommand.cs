using System;
using Dordanor.Diagnostics;
using System.Windows;
using System.Windows.Input;
using Unity;

namespace FmuGenerator.Commands
{
    /// <summary>
    /// A command for opening the about dialog.
    /// </summary>
    public class OpenAboutDialogCommand : ICommand
    {
        [Dependency]
        public IUnityContainer UnityContainer { get; set; }
        #region ICommand Members

        /// <summary>
        /// Must return always true otherwise called event will not be fired.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return true;
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public void Execute(object parameter)
        {
            // The dialog is opened only when a Window is passed, which then becomes the dialog's
            // owner. Other parameters are ignored.
            if (parameter is Window window)
            {
                // Each execution resolves a fresh dialog, as registered in the container.
                var aboutDialog = UnityContainer.Resolve<AboutDialog>();
                aboutDialog.Owner = window;
                aboutDialog.Show();
            }
        }

        #endregion
    }
}
