using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using Dordanor.ApplicationUpdateService.Configuration;
using Dordanor.ApplicationUpdateService.UpdateService;
using Dordanor.Diagnostics;
using Dordanor.Translation;
using HdmbComparer.Configuration;
using HdmbComparer.ViewModels;
using Microsoft.Practices.Unity.Configuration;
using Unity;

namespace HdmbComparer.Util
{
	public class UnityContainerCreator
	{
		/// <summary>
		/// Hands the startup arguments on to CreateWithArguments.
		/// </summary>
		public static IUnityContainer Create(StartupEventArgs? startupEventArgs, UnityConfigurationSection? section = null, UpdateServiceSettings? updateServiceSettings = null)
		{
			return CreateWithArguments(startupEventArgs?.Args, section, updateServiceSettings);
		}

		/// <summary>
		/// Order matters: the logger is needed by the update service, and the settings view model
		/// and data sources resolve from the configured container. Takes the startup arguments
		/// alone (under its own name), so the container can also be made where WPF's
		/// StartupEventArgs cannot be loaded.
		/// </summary>
		public static IUnityContainer CreateWithArguments(string[]? startupArguments, UnityConfigurationSection? section = null, UpdateServiceSettings? updateServiceSettings = null)
		{
			var unityContainer = CreateUnityContainer(section);
			RegisterLogger(unityContainer);
			RegisterResourceProvider(unityContainer);
			RegisterUpdateService(unityContainer, updateServiceSettings);
			RegisterSettingsViewModel(unityContainer);
			SetDataSources(unityContainer, startupArguments);
			unityContainer.Resolve<ILogger>().Info(CallerMemberInfo.Create(), "Unity container successfully created.");
			return unityContainer;
		}

		internal static void RegisterUpdateService(IUnityContainer unityContainer, UpdateServiceSettings? updateServiceSettings)
		{
			// Without an explicit argument the updateService section of the application
			// configuration is required.
			var settings = updateServiceSettings ?? (UpdateServiceSettings)System.Configuration.ConfigurationManager.GetSection("updateService");
			var logger = unityContainer.Resolve<ILogger>();
			var updateService = UpdateServiceFactory.Create(settings, logger);
			unityContainer.RegisterInstance<IAsyncUpdateService>(updateService);
		}

		internal static void SetDataSources(IUnityContainer unityContainer, string[]? startupArguments)
		{
			if (startupArguments != null)
			{
				// SingleOrDefault throws if more than one argument carries the same prefix;
				// matching ignores case.
				var referenceFileArg = startupArguments.SingleOrDefault(arg => arg.ToLower().StartsWith("rf:"));
				var comparativeFileArg = startupArguments.SingleOrDefault(arg => arg.ToLower().StartsWith("cf:"));
				var dataSourcesProvider = unityContainer.Resolve<IDataSourcesProvider>();
				if (string.IsNullOrEmpty(referenceFileArg) is false)
				{
					// Removes the three-character prefix, so "rf:C:\a.res" yields "C:\a.res".
					dataSourcesProvider.ReferenceFilePath = referenceFileArg.Substring(3);
				}
				if (string.IsNullOrEmpty(comparativeFileArg) is false)
				{
					dataSourcesProvider.ComparativeFilePath = comparativeFileArg.Substring(3);
				}
			}
		}
		internal static void RegisterResourceProvider(IUnityContainer unityContainer)
		{
			// The translation file is read relative to the current working directory, not the
			// executable folder.
			var resources = MultilingualDictionaryCreator.CreateMultilingual(File.ReadAllText(".\\translations.xml"));
			// The DefaultCulture setting must name a valid culture or startup fails here.
			var localizedResourceProvider = new CascadedResourceProvider(new CultureInfo(ConfigurationManager.AppSettings["DefaultCulture"]), resources);
			unityContainer.RegisterInstance<ILocalizedResourceProvider>(localizedResourceProvider);
		}

		internal static void RegisterSettingsViewModel(IUnityContainer unityContainer)
		{
			var settingsViewModel = new ComparerSettingsViewModel(unityContainer);
			unityContainer.RegisterInstance<IComparerSettingsViewModel>(settingsViewModel);
			// The settings provider learns the settings only from the event, so it is built before
			// the saved settings are loaded for the first comparison.
			unityContainer.Resolve<IComparerSettingsProvider>();
			settingsViewModel.LoadEmbeddedComparerSettingsCommand.Execute(null);
		}

		internal static IUnityContainer CreateUnityContainer(UnityConfigurationSection? section = null)
		{
			var unityContainer = new UnityContainer();
			var unitySection = section ?? (UnityConfigurationSection)ConfigurationManager.GetSection("unity");
			unitySection.Configure(unityContainer);
			return unityContainer;
		}

		internal static void RegisterLogger(IUnityContainer unityContainer)
		{
			unityContainer.RegisterInstance<ILogger>(Logger.GetCurrentClassLogger());
		}
	}
}
