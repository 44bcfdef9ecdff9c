using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Dordanor.Fmu.Common;

namespace Dordanor.Fmu.ModelDependencyResolver
{
    /// <summary>
    /// Interface IModelDependencyResolverAsync.
    /// </summary>
    public interface IModelDependencyResolverAsync
    {
        /// <summary>
        /// Reads the dependencies from the specified data source asynchronously.
        /// </summary>
        /// <param name="dataSource">The data source.</param>
        /// <returns>Task&lt;Dictionary&lt;System.String, DependencyType&gt;&gt;.</returns>
        Task<Dictionary<string, DependencyType>> ReadAsync(IDataSource dataSource);

        /// <summary>
        /// Cancels this instance.
        /// </summary>
        void Cancel();

        /// <summary>
        /// Occurs when [progress changed].
        /// </summary>
        event ProgressChangedEventHandler ProgressChanged;

        /// <summary>
        /// Occurs when [asynchronous completed].
        /// </summary>
        event AsyncCompletedEventHandler AsyncCompleted;
    }
}
