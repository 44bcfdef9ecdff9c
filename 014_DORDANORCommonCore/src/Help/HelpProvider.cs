using Dordanor.Diagnostics;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using MessageBox = System.Windows.MessageBox;

namespace DORDANOR.Common.Core.Help
{
    /// <summary>
    /// The HelpProvider class allows you to attach
    /// a help link to a control via the HelpString
    /// attached property.  For this to work, you will
    /// need to set the BaseUrl static property to the
    /// web address of your help manual(s).
    /// </summary>
    public static class HelpProvider
    {
        /// <summary>
        /// Runs once, before any member of this class is first used, so the Help command binding
        /// exists only after the class has been touched, for example by reading or setting BaseUrl
        /// or HelpString.
        /// </summary>
        static HelpProvider()
        {
            // Binding at class level makes F1 on any FrameworkElement route here without a
            // per-control binding.
            CommandManager.RegisterClassCommandBinding(
                typeof(FrameworkElement),
                new CommandBinding(
                    ApplicationCommands.Help,
                    Executed,
                    CanExecute)
            );
        }

        /// <summary>
        /// Gets/sets the base URL of all help topics.
        /// </summary>
        public static string BaseUrl { get; set; }

        private static void CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Leaving CanExecute false when no HelpString is set lets the Help command keep
            // routing up to an ancestor that has one.
            if (GetHelpString(sender as FrameworkElement) != null)
                e.CanExecute = true;
        }

        /// <summary>
        /// Reads the BaseUrl from the registry.
        /// For example:
        /// HelpProvider.ReadBaseUrlFromRegistry(@"SOFTWARE\DORDANOR\DORDANOR.Vellelio");
        /// </summary>
        public static bool ReadBaseUrlFromRegistry(string registrySubPath)
        {
            // Forces the 32-bit registry view, so a 64-bit process still reads keys written under
            // the 32-bit view.
            var localMachineKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
            var dordanorKey = localMachineKey.OpenSubKey(registrySubPath);
            if (dordanorKey == null)
                return false;
            var value = dordanorKey.GetValue("HelpUrl");
            if (value == null)
                return false;
            // Only the HelpUrl value of the given key is read; a missing key or value leaves
            // BaseUrl unchanged.
            BaseUrl = value.ToString();
            return true;
        }

        /// <summary>
        /// Only reached when CanExecute found a HelpString on the sender.
        /// </summary>
        private static void Executed(object sender, ExecutedRoutedEventArgs e)
        {
            OpenWebSite(GetHelpString(sender as FrameworkElement));
            // Marked handled so ancestors do not also open their help page.
            e.Handled = true;
        }

        public static void OpenWebSite(string siteName)
        {
            string url = BaseUrl + siteName;

            Uri uri;
            // Anything that is not an absolute http or https URL is ignored silently, so a null
            // BaseUrl or another scheme never reaches Process.Start.
            if (Uri.TryCreate(url, UriKind.Absolute, out uri) &&
                    (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                Process.Start(url);
            }
        }

        #region HelpString Attached Property

        public static readonly DependencyProperty HelpStringProperty =
            DependencyProperty.RegisterAttached("HelpString", typeof(string), typeof(HelpProvider));

        public static string GetHelpString(DependencyObject obj)
        {
            return (string)obj.GetValue(HelpStringProperty);
        }

        public static void SetHelpString(DependencyObject obj, string value)
        {
            obj.SetValue(HelpStringProperty, value);
        }

        #endregion
    }
}
