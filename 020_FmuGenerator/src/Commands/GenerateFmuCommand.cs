/*
 * Turns the data gathered by a user-data provider into an FMU by passing it to an injected
 * asynchronous writer. Execution is always allowed, and CanExecuteChanged is never raised.
 */
using System.Windows.Input;
using FmuGenerator.ViewModels;
using Unity;

namespace FmuGenerator.Commands
{
    public class GenerateFmuCommand : ICommand
    {
        /// <summary>
        /// Set by Unity property injection, so it stays null unless the container builds this
        /// command.
        /// </summary>
        [Dependency]
        public IAsyncFmuWriter FmuWriter { get; set; }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            var userData = parameter as IUserDataProvider;

            // A parameter that is null or not a provider does nothing.
            if (userData != null)
            {
                // The task is not awaited, so Execute returns before writing finishes.
                FmuWriter.CreateFmuAsync(
                    userData.GetModelDescriptionMetaData(),
                    userData.GetIconFilePath(),
                    userData.GetHelpDirectoryPath(),
                    userData.GetOutputDirectoryPath(),
                    userData.GetRequestedFmiStandard());
            }
        }

        public event System.EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }
    }
}
