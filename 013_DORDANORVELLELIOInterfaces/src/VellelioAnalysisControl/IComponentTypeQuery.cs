/*
 * Queries component types, connectors, connector units, descriptions and COM codes by string
 * identifier, returning read-only string lists where several results are possible.
 */
using System.Collections.Generic;

namespace DORDANOR.VELLELIO.Interfaces.VellelioAnalysisControl
{
    public interface IComponentTypeQuery
    {
        string GetComponentConnectorUnit(string componentId, string connectorId);
        IReadOnlyList<string> ListComponentTypes();
        IReadOnlyList<string> ListConnectors(string componentType, string connectorType);
        string GetComponentDescription(string componentType);
        IReadOnlyList<string> GetCOMCodes(bool comIsInput);
        IReadOnlyList<string> ListComponents(string filter);
    }
}
