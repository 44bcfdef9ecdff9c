/*
 * Declares bindable update state: whether an update is available, its tooltip, and commands to
 * check and update.
 */
using System.Windows.Input;

namespace FmuGenerator.ViewModels
{
    public interface IFmuGeneratorUpdateViewModel
    {
        bool UpdateAvailable { get; set; }
        ICommand UpdateApplicationCommand { get; }
        ICommand CheckForUpdatesCommand { get; }
        string UpdateAvailableToolTip { get; set; }
    }
}
