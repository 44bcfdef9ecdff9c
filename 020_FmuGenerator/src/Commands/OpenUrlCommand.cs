using System;
using System.Diagnostics;
using System.Windows.Input;

namespace FmuGenerator.Commands
{
    // ReSharper disable UnusedMember.Global  Because it's a dynamic command
    public class OpenUrlCommand : ICommand
    {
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

        /// <summary>
        /// Any non-string parameter is ignored. The string is handed to the shell, which opens it
        /// with its default handler.
        /// </summary>
        public void Execute(object parameter)
        {
            var url = parameter as string;
            if (url != null)
            {
                Process.Start(url);
            }
        }

        #endregion
    }
}
