/*
 * Adapts the Squirrel update library to IUpdateManager. Configure stores the connection string and
 * application name, and every later member opens a new Squirrel UpdateManager with them and
 * disposes it before returning. Squirrel results are turned into UpdateInformation or
 * ReleaseInformation through the TypeConverters attached to those types. No Squirrel instance
 * outlives a call, so Dispose has nothing to release.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Dordanor.ApplicationUpdateService.Configuration;
using Dordanor.ApplicationUpdateService.Data;
using WinSquirrel = global::Squirrel;

namespace Dordanor.ApplicationUpdateService.UpdateManager.Squirrel
{
    class SquirrelUpdateManagerWrapper : IUpdateManager
    {
        /// <summary>
        /// Null until Configure runs; every member except RestartApplication passes these two
        /// values to the Squirrel constructor.
        /// </summary>
        private string _connectionString;
        private string _applicationName;

        public SquirrelUpdateManagerWrapper()
        {
        }

        public void Configure(UpdateServiceSettings updateServiceSettings)
        {
            // SquirrelSettings is optional in the configuration section, so it is checked here,
            // and both fields stay unchanged when it is missing.
            if (updateServiceSettings.SquirrelSettings == null)
                throw new ArgumentException("SquirrelSettings");

            _connectionString = updateServiceSettings.SquirrelSettings.ConnectionString;
            _applicationName = updateServiceSettings.SquirrelSettings.ApplicationName;
        }

        public async Task<UpdateInformation> CheckForUpdatesAsync(bool ignoreDeltaUpdates, Action<int> onProgressChanged)
        {
            using (var updateManager = new WinSquirrel.UpdateManager(_connectionString, _applicationName))
            {
                var updateInformation = await updateManager.CheckForUpdate(ignoreDeltaUpdates, onProgressChanged);
                // GetConverter finds UpdateInfoConverter through the TypeConverter attribute on
                // UpdateInformation.
                return (UpdateInformation) TypeDescriptor.GetConverter(typeof(UpdateInformation)).ConvertFrom(updateInformation);
            }
        }
        
        public async Task<ReleaseInformation> UpdateApplicationAsync(Action<int> onProgressChanged)
        {
            using (var updateManager = new WinSquirrel.UpdateManager(_connectionString, _applicationName))
            {
                var releaseEntry = await updateManager.UpdateApp(onProgressChanged);
                return (ReleaseInformation) TypeDescriptor.GetConverter(typeof(ReleaseInformation)).ConvertFrom(releaseEntry);
            }
        }

        public string RootAppDirectory
        {
            get
            {
                using (var updateManager = new WinSquirrel.UpdateManager(_connectionString, _applicationName))
                {
                    return updateManager.RootAppDirectory;
                }
            }
        }

        public void RestartApplication(string executableToStart = null, string arguments = null)
        {
            // RestartApp is static, so neither an instance nor the stored settings are needed.
            WinSquirrel.UpdateManager.RestartApp(executableToStart, arguments);
        }
        
        public void Dispose()
        {

        }
    }
}
