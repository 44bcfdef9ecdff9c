/*
 * Sets up the WPF application at startup. Telerik UI automation is turned off and the Windows8
 * theme is applied with its palette frozen. Then a Unity container is built from the startup
 * arguments, the arguments are logged, and the main window is resolved and shown. The logger, the
 * window and the update view model all come from that container, so it is created before any of
 * them is resolved.
 */
using System.Windows;
using DORDANOR.VELLELIO.Lab.DataTypes;
using HdmbComparer.Util;
using HdmbComparer.ViewModels;
using HdmbComparer.Views;
using Telerik.Windows;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls;
using Unity;

namespace HdmbComparer
{
    public partial class App
    {
        private void Application_Startup(object sender, StartupEventArgs startupEventArgs)
        {
            AutomationManager.AutomationMode = AutomationMode.Disabled;
            AutomationManager.UseDefaultHelpText = false;

            StyleManager.ApplicationTheme = new Windows8Theme();
            Windows8Palette.Palette.Freeze();

            var unityContainer = UnityContainerCreator.Create(startupEventArgs);
            LogStartupArguments(unityContainer, startupEventArgs);
            var mainWindow = unityContainer.Resolve<HdmbComparerWindow>();
            mainWindow.Show();
            // The update button shows whether a newer release exists, so the check runs at start.
            unityContainer.Resolve<IHdmbComparerUpdateViewModel>().CheckForUpdatesCommand.Execute(null);
        }

        internal static void LogStartupArguments(IUnityContainer unityContainer, StartupEventArgs startupEventArgs)
        {
            // Each argument is followed by a space, so the arguments "a b" are logged as "a b "
            // with a trailing space; with no arguments the logged text after the colon is empty.
            var startUpArguments = string.Empty;
            foreach (var arg in startupEventArgs.Args)
            {
                startUpArguments += $"{arg} ";
            }

            unityContainer.Resolve<Dordanor.Diagnostics.ILogger>().Info(Dordanor.Diagnostics.CallerMemberInfo.Create(), $"Startup Arguments: {startUpArguments}");
        }
    }
}
