using System;
using System.IO;
using System.Windows.Input;
using HdmbComparer.Configuration;
using HdmbComparer.Util;
using Unity;
using Dordanor.Diagnostics;
using Dordanor.Diagnostics.ExtensionMethods;
using Dordanor.Net.Utilities.Io;

namespace HdmbComparer.Commands
{
    /// <summary>
    /// Saves the current settings into a file.
    /// </summary>
    public class SaveComparerSettingsCommand : ICommand
    {
        /// <summary>
        /// Gets or sets the IComparerSettingsProvider instance.
        /// </summary>
        [Dependency]
        public IComparerSettingsProvider ComparerSettingsProvider { get; set; }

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
            Logger?.Info("Apply settings requested.");

            try
            {
                var targetFilePath = ConfigurationService.GetConfigurationValue("ComparerSettingsFilePath");

                // The old file is deleted first, so a failed serialization leaves no settings file
                // at all.
                if (File.Exists(targetFilePath))
                {
                    File.Delete(targetFilePath);
                }

                // Writes whatever the provider currently holds, which is null before any settings
                // are loaded.
                FileService.Serialize(targetFilePath, ComparerSettingsProvider.GetCurrentHdmbComparerSettings());
            }
            catch (Exception error)
            {
                Logger?.Error("Apply settings failed.", error, error.StackTrace);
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
