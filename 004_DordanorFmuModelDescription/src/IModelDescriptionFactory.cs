/*
 * Builds a model description from connectors, metadata and an experiment. The result is typed as
 * object, so callers cast it to the concrete description type they expect.
 */
using System.Collections.Generic;
using Dordanor.Fmu.ModelDescription.ModelDefinition;

namespace Dordanor.Fmu.ModelDescription
{
    public interface IModelDescriptionFactory
    {
        object Create(IEnumerable<ModelConnectorDescription> modelInterface,
            ModelDescriptionMetaData descriptionMetaData, ModelExperiment experiment);
    }
}
