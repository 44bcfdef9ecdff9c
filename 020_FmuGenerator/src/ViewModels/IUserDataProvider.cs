/*
 * Supplies the user's FMU generation inputs, each fetched by its own getter; GenerateFmuCommand
 * reads all of them before starting the writer.
 */
using Dordanor.Fmu.ModelDescription.ModelDefinition;

namespace FmuGenerator.ViewModels
{
    public interface IUserDataProvider
    {
        ModelDescriptionMetaData GetModelDescriptionMetaData();
        string GetOutputDirectoryPath();
        string GetIconFilePath();
        string GetHelpDirectoryPath();
        string GetRequestedFmiStandard();
    }
}
