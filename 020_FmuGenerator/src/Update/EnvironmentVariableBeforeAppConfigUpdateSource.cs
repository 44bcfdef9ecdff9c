/*
 * Supplies the update repository location and package id. A user-level environment variable takes
 * precedence over the application config for the connection string. Both values are read once, in
 * the constructor.
 */
using System;
using System.Configuration;
using Dordanor.Net.Utilities.Environment;

namespace FmuGenerator.Update
{
    public class EnvironmentVariableBeforeAppConfigUpdateSource : IUpdateSource
    {
        private const string EnvironmentVariable = "FmuGenerator_UpdateRepositoryConnectionString";

        public EnvironmentVariableBeforeAppConfigUpdateSource(IEnvironmentVariableService environmentVariableService)
        {
            ConnectionString = environmentVariableService.GetVariable(EnvironmentVariable, EnvironmentVariableTarget.User);
            // Falls back to the app setting when the user variable is missing or empty. PackageId
            // always comes from app config.
            if (string.IsNullOrEmpty(ConnectionString))
            {
                ConnectionString = ConfigurationManager.AppSettings["UpdateRepositoryConnectionString"];
            }

            PackageId = ConfigurationManager.AppSettings["PackageId"];
        }

        public string ConnectionString { get; }

        public string PackageId { get; }
    }
}
