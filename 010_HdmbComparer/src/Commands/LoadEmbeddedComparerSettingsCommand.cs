using System;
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
    /// User request for loading the last applied settings.
    /// </summary>
    public class LoadEmbeddedComparerSettingsCommand : ICommand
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
            Logger?.Info("Loading embedded settings requested.");

            try
            {
                // Unlike the restore command, this path is used as configured, without combining
                // it with the current directory.
                var filePath = ConfigurationService.GetConfigurationValue("ComparerSettingsFilePath");

                var deserializedSettings = FileService.Deserialize<HdmbComparerSettings>(filePath);

                EventAggregator.GetEvent<ComparerSettingsChanged>().Publish(new ComparerSettingsChangedEventArgs
                {
                    ComparerSettings = deserializedSettings
                });
            }
            catch (Exception error)
            {
                Logger?.Error("Loading embedded settings failed.", error, error.StackTrace);
                // Rethrown after logging so the caller still sees the failure.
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
