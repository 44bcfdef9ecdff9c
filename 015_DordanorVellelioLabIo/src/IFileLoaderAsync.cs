using System.ComponentModel;
using System.Threading.Tasks;
using DORDANOR.VELLELIO.Lab.DataTypes;
using DORDANOR.VELLELIO.Lab.DataTypes.DataSource;

namespace Dordanor.VellelioLab.Io
{
    /// <summary>
    /// Definition for an asynchronous file loader that loads data from 
    /// the given <see cref="FileBinding"/> specific file format asynchronously.
    /// </summary>
    public interface IFileLoaderAsync
    {
        /// <summary>
        /// Loads the file from the <see cref="FileBinding"/> asynchronously.
        /// </summary>
        /// <param name="fileBinding">The file binding of the file to load.</param>
        /// <returns>A task for asynchronous loading.</returns>
        Task<VizDocument> LoadFileAsync(FileBinding fileBinding);

        /// <summary>
        /// Gets occurred when the loading process reports a progress change.
        /// </summary>
        event ProgressChangedEventHandler ProgressChanged;

        /// <summary>
        /// Gets occurred when the loading process has been completed (successfully or not).
        /// </summary>
        event AsyncCompletedEventHandler ProgressCompleted;
    }
}
