using System;
using System.IO;
using System.Windows.Input;
using HdmbComparer.Configuration;
using HdmbComparer.Events;
using HdmbComparer.Util;
using Prism.Events;
using Unity;
using Dordanor.Diagnostics;
using Dordanor.Diagnostics.ExtensionMethods;
using Dordanor.Net.Utilities.Io;

namespace HdmbComparer.Commands
{
    /// <summary>
    /// User request for loading the factory default settings.
    /// </summary>
    public class RestoreDefaultConfigurationCommand : ICommand
    {
        /// <summary>
        /// Gets or sets the IEventAggregator instance.
        /// </summary>
        [Dependency]
        public IEventAggregator EventAggregator { get; set; }

        /// <summary>
        /// Gets or sets the IFileService instance.
        /// </summary>
        [Dependency]
        public IFileService FileService { get; set; }

        /// <summary>
        /// Gets or sets the IConfigurationService instance.
        /// </summary>
        [Dependency]
        public IConfigurationService ConfigurationService { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="ILogger"/> instance.
        /// </summary>
        [Dependency]
        public ILogger Logger { get; set; }

        /// <summary>
        /// Determines whether the command can be executed.
        /// </summary>
        /// <param name="parameter"> Data used by the command. If the command does not require data to be passed, this object can be set to null.</param>
        /// <returns>True if this command can be executed; otherwise, false.</returns>
        public bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Executes the command logic.
        /// </summary>
        /// <param name="parameter"> Data used by the command. If the command does not require data to be passed, this object can be set to null.</param>
        public void Execute(object parameter)
        {
            Logger?.Info("Restoring factory defaults requested.");

            try
            {
                // Both paths are resolved against the current working directory, so the result
                // depends on where the process was started.
                var targetFilePath = Path.Combine(Directory.GetCurrentDirectory(), ConfigurationService.GetConfigurationValue("ComparerSettingsFilePath"));

                // Overwrite is enabled, so the saved user settings are replaced by the factory
                // file before it is reloaded.
                File.Copy(Path.Combine(Directory.GetCurrentDirectory(), ConfigurationService.GetConfigurationValue("FactoryDefaultsFilePath")),
                          targetFilePath, true);

                // The settings are read back from the copied file so the published object matches
                // what is now on disk.
                var deserializedSettings = FileService.Deserialize<HdmbComparerSettings>(targetFilePath);

                EventAggregator.GetEvent<ComparerSettingsChanged>().Publish(new ComparerSettingsChangedEventArgs
                {
                    ComparerSettings = deserializedSettings
                });
            }
            catch (Exception error)
            {
                Logger?.Error("Restoring factory defaults failed.", error, error.StackTrace);
                // Rethrown after logging, so the caller still sees the failure.
                throw;
            }
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }
    }
}
