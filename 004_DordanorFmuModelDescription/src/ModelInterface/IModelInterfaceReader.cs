/*
 * Reads the model's connector descriptions from a data source as a sequence, the same shape that
 * IModelDescriptionFactory.Create accepts.
 */
using System.Collections.Generic;
using Dordanor.Fmu.Common;
using Dordanor.Fmu.ModelDescription.ModelDefinition;

namespace Dordanor.Fmu.ModelDescription.ModelInterface
{
    public interface IModelInterfaceReader
    {
        IEnumerable<ModelConnectorDescription> Read(IDataSource dataSource);
    }
}
