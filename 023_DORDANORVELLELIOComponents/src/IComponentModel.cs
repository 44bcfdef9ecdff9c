using System.Collections.Generic;
using DORDANOR.Common.Core;
using DORDANOR.VELLELIO.Components.Connectors;

namespace DORDANOR.VELLELIO.Components
{
    /// <summary>
    /// The model of a component: its connectors.
    /// </summary>
    public interface IComponentModel
    {
        IEnumerable<IConnector> Connectors { get; }

        /// <summary>
        /// The connector with the given identifier, or null when the model has none.
        /// </summary>
        IConnector FindConnector(IIdentifier connectorId);
    }
}
