using System.Collections.Generic;
using Dordanor.Fmu.Common;

namespace Dordanor.Fmu.ModelDependencyResolver
{
    /// <summary>
    /// Interface IModelDependencyResolver.
    /// </summary>
    public interface IModelDependencyResolver
    {
        /// <summary>
        /// Reads the dependencies from the specified data source.
        /// </summary>
        /// <param name="dataSource">The data source.</param>
        /// <returns>Dictionary&lt;System.String, DependencyType&gt;.</returns>
        Dictionary<string, DependencyType> Read(IDataSource dataSource);
    }
}
