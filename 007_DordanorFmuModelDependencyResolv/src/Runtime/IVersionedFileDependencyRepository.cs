using System.Collections.Generic;

namespace Dordanor.Fmu.ModelDependencyResolver.Runtime
{
    /// <summary>
    /// Interface IVersionedFileDependencyRepository.
    /// </summary>
    public interface IVersionedFileDependencyRepository
    {
        /// <summary>
        /// Gets the files.
        /// </summary>
        /// <param name="vellelioVersion">The vellelio version.</param>
        /// <returns>IList&lt;System.String&gt;.</returns>
        IList<string> GetFiles(string vellelioVersion);
    }
}
