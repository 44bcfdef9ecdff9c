/*
 * Reads one ModelExperiment from a data source; each implementation decides how the source is
 * interpreted.
 */
using Dordanor.Fmu.Common;
using Dordanor.Fmu.ModelDescription.ModelDefinition;

namespace Dordanor.Fmu.ModelDescription.ModelInterface
{
    public interface IModelExperimentReader
    {
        ModelExperiment Read(IDataSource dataSource);
    }
}
