using System;
using System.Windows.Input;
using Unity;

namespace FmuGenerator.Commands
{
    // ReSharper disable UnusedMember.Global  Because it's a dynamic command
    public class CancelFmuGenerationCommand : ICommand
    {
        /// <summary>
        /// This is a property injection. Execute throws if the writer was never injected.
        /// </summary>
        [Dependency]
        public IAsyncFmuWriter FmuWriter { get; set; }

        #region ICommand Members

        /// <summary>
        /// Must return always true otherwise called event will not be fired.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// The handlers are discarded because CanExecute never changes.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public void Execute(object parameter)
        {
            FmuWriter.Cancel();
        }

        #endregion
    }
}
