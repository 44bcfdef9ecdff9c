// Stand-in for Telerik's UI-automation settings (Telerik.Windows.Automation.Peers.AutomationManager):
// plain settings the application sets at start; these stand-in controls use WPF's own automation peers.
namespace Telerik.Windows.Automation.Peers
{
    public enum AutomationMode
    {
        Disabled,
        Basic,
        Advanced
    }

    public static class AutomationManager
    {
        public static AutomationMode AutomationMode { get; set; } = AutomationMode.Advanced;

        public static bool UseDefaultHelpText { get; set; } = true;
    }
}
