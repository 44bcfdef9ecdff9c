/*
 * Asynchronously generates a model description from a data source into a target for a named FMI
 * standard, exposing Cancel plus progress and completion events.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using Dordanor.Fmu.Common;
using Dordanor.Fmu.ModelDescription.ModelDefinition;

namespace Dordanor.Fmu.ModelDescription
{
    public interface IModelDescriptionFileGeneratorAsync
    {
        Task CreateAsync(string fmiStandard,
            ModelDescriptionMetaData metadata,
            IDataSource dataSource,
            IDataTarget target);

        void Cancel();

        event ProgressChangedEventHandler ProgressChanged;
        event AsyncCompletedEventHandler AsyncCompleted;
    }
}
