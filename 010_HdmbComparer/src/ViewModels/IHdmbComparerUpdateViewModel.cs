/*
 * Exposes update state to the view: whether an update is available, its tooltip text, and commands
 * to check for updates and to update.
 */
using System.Windows.Input;

namespace HdmbComparer.ViewModels
{
    public interface IHdmbComparerUpdateViewModel
    {
        bool UpdateAvailable { get; set; }

        ICommand UpdateApplicationCommand { get; }

        ICommand CheckForUpdatesCommand { get; }

        string UpdateAvailableToolTip { get; set; }
    }
}
