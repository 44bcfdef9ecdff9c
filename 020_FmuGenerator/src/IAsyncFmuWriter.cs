using System.Threading.Tasks;
using Dordanor.Fmu.ModelDescription.ModelDefinition;

namespace FmuGenerator
{
    public interface IAsyncFmuWriter
    {
        void Cancel();
        /// <summary>
        /// The output directory is passed in as the working directory; the standard version is a
        /// plain string.
        /// </summary>
        Task CreateFmuAsync(ModelDescriptionMetaData modelDescriptionMetaData, string iconFilePath, string helpDirectoryPath, string workingDirectory, string fmiStandard);
    }
}
