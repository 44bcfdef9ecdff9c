using System.Collections.Generic;

namespace Dordanor.Fmu.ModelDependencyResolver.Runtime.Vellelio
{
    /// <summary>
    /// Interface IVellelioRuntimeDependencyRepository.
    /// </summary>
    public interface IVellelioRuntimeDependencyRepository
    {
        /// <summary>
        /// Gets the unique identifier.
        /// </summary>
        /// <param name="vellelioVersion">The vellelio version.</param>
        /// <returns>System.String.</returns>
        string GetUuid(string vellelioVersion);

        /// <summary>
        /// Gets the files.
        /// </summary>
        /// <param name="vellelioVersion">The vellelio version.</param>
        /// <returns>IList&lt;System.String&gt;.</returns>
        IList<string> GetFiles(string vellelioVersion);
    }
}
