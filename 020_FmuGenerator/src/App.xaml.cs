using System.Windows;

using Dordanor.Diagnostics;

using FmuGenerator.Util;
using FmuGenerator.ViewModels;

using Telerik.Windows.Controls;

using Unity;

using UnityContainerCreator = FmuGenerator.Util.UnityContainerCreator;

namespace FmuGenerator
{
    /// <summary>
    ///     Interaction logic for App.xaml
    /// </summary>
    public partial class App
    {
        private void Application_Startup(object sender, StartupEventArgs startupEventArgs)
        {
            // Set Telerik WPF Style
            StyleManager.ApplicationTheme = new Windows8Theme();
            // The palette is frozen after the theme is set and before any window is created.
            Windows8Palette.Palette.Freeze();

            // The container is built from the startup arguments, so they can be logged using the
            // container's logger.
            var unityContainer = UnityContainerCreator.Create(startupEventArgs);
            LogStartupArguments(unityContainer, startupEventArgs);

            var mainWindow = unityContainer.Resolve<FmuGeneratorWindow>();
            mainWindow.Show();

            // The Settings button shows an available update (background, tooltip) without being
            // opened, so the check runs once at start; opening Settings checks again manually.
            unityContainer.Resolve<IFmuGeneratorUpdateViewModel>().CheckForUpdatesCommand.Execute(null);
        }

        internal static void LogStartupArguments(IUnityContainer unityContainer, StartupEventArgs startupEventArgs)
        {
            var startupArguments = string.Empty;
            // Arguments are joined with a trailing space. With no arguments the logged text is
            // empty.
            foreach (var arg in startupEventArgs.Args)
            {
                startupArguments = startupArguments + arg + " ";
            }

            var logger = unityContainer.Resolve<ILogger>();
            logger.Info(CallerMemberInfo.Create(), $"Startup Arguments: {startupArguments}");
        }
    }
}
