using Dordanor.ApplicationUpdateService.Configuration;
using Dordanor.ApplicationUpdateService.Data;
using Dordanor.ApplicationUpdateService.UpdateManager;
using Dordanor.Diagnostics;

namespace Dordanor.ApplicationUpdateService.UpdateService
{
    /// <summary>
	/// A factory class to create an instance of the <see cref="AsyncUpdateService"/>.
	/// </summary>
	public class UpdateServiceFactory
    {
        /// <summary>
        /// Create a new instance of the <see cref="AsyncUpdateService"/>.
        /// </summary>
        /// <param name="updateServiceSettings">Contains the update service settings.</param>
        /// <param name="logger">The logger instance.</param>
        /// <returns>The <see cref="AsyncUpdateService"/> instance.</returns>
        public static IAsyncUpdateService Create(UpdateServiceSettings updateServiceSettings, ILogger logger)
        {
            // The configured type must have a public parameterless constructor and implement
            // IUpdateManager, otherwise this cast or the activation throws.
            var updateManager = (IUpdateManager)System.Activator.CreateInstance(updateServiceSettings.UpdateManagerType);
            // Configure runs before the service exists, so a manager that rejects the settings
            // stops creation here.
            updateManager.Configure(updateServiceSettings);

            return new AsyncUpdateService(logger, updateManager);
        }
    }
}
