/*
 * Builds the application's Unity container at startup. It loads the "unity" config section, then
 * registers the logger and a localized resource provider. On Squirrel's first run it records the
 * install path in the registry. Finally it stores the file path passed on the command line in the
 * IDataSource.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using Dordanor.Diagnostics;
using Dordanor.Fmu.Common;
using Dordanor.Net.Utilities.Registry;
using Dordanor.Translation;
using FmuGenerator.Update;
using Microsoft.Practices.Unity.Configuration;
using Unity;

namespace FmuGenerator.Util
{
    public class UnityContainerCreator
    {
        public static IUnityContainer Create(StartupEventArgs startupEventArgs)
        {
            // The order matters. Logger and resource provider must be registered before
            // RegisterFmuGenerator resolves IUpdateService, whose constructor resolves both.
            var unityContainer = CreateUnityContainer();
            RegisterLogger(unityContainer);
            RegisterResourceProvider(unityContainer);
            RegisterFmuGenerator(unityContainer, startupEventArgs.Args);
            SetStartUpEventArgsToDataSource(unityContainer, startupEventArgs.Args);
            return unityContainer;
        }

        internal static IUnityContainer CreateUnityContainer(UnityConfigurationSection section = null)
        {
            var unityContainer = new UnityContainer();
            (section ?? (UnityConfigurationSection)ConfigurationManager.GetSection("unity"))
            .Configure(unityContainer);
            return unityContainer;
        }

        internal static void RegisterResourceProvider(IUnityContainer unityContainer)
        {
            // The path is resolved against the executable's folder, not the current working
            // directory, so startup from another directory still finds the translations.
            var dictionary = MultilingualDictionaryCreator.CreateMultilingual(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "Configuration", "translations.xml")));

            // The DefaultCulture setting is required. Only the current thread's UI culture
            // changes.
            var culture = new CultureInfo(ConfigurationManager.AppSettings["DefaultCulture"]);
            Thread.CurrentThread.CurrentUICulture = culture;
            var resourceProvider = new CascadedResourceProvider(culture, dictionary);
            unityContainer.RegisterInstance<ILocalizedResourceProvider>(resourceProvider);
        }

        internal static void RegisterLogger(IUnityContainer unityContainer)
        {
            unityContainer.RegisterInstance<ILogger>(Logger.GetCurrentClassLogger());
        }

        internal static void RegisterFmuGenerator(IUnityContainer unityContainer, string[] startupEventArgs)
        {
            // Runs only when the first argument is exactly "--squirrel-firstrun". It stores the
            // executable's path under the Squirrel root directory.
            if (startupEventArgs.Length > 0 && startupEventArgs.First().Equals("--squirrel-firstrun"))
            {
                var updateService = unityContainer.Resolve<IUpdateService>();
                var registryService = unityContainer.Resolve<IRegistryService>();

                registryService.SetRegistryValue(ConfigurationManager.AppSettings["ApplicationRegistryKey"], ConfigurationManager.AppSettings["ApplicationRegistryValue"], Path.Combine(updateService.RootAppDirectory, AppDomain.CurrentDomain.FriendlyName));
            }
        }

        internal static void SetStartUpEventArgsToDataSource(IUnityContainer unityContainer, string[] startupEventArgs)
        {
            string openedFilePath = string.Empty;
            if (startupEventArgs.Length > 0)
            {
                var filePath = startupEventArgs.First();
                // Arguments starting with "--squirrel" are Squirrel hooks, not files. With no
                // usable argument the data source receives an empty string.
                if (!filePath.StartsWith("--squirrel"))
                {
                    openedFilePath = startupEventArgs.First();
                }
            }

            var dataSource = unityContainer.Resolve<IDataSource>();
            dataSource.FileName = openedFilePath;
        }
    }
}
