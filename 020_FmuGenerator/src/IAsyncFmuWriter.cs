using System.Threading.Tasks;
using Dordanor.Fmu.ModelDescription.ModelDefinition;

namespace FmuGenerator
{
    public interface IAsyncFmuWriter
    {
        void Cancel();
        /// <summary>
        /// The FMU is written to the output directory; the standard version is a plain string.
        /// </summary>
        Task CreateFmuAsync(ModelDescriptionMetaData modelDescriptionMetaData, string iconFilePath, string helpDirectoryPath, string outputDirectory, string fmiStandard);
    }
}
