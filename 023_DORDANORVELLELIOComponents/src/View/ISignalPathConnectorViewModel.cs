using DORDANOR.Common.Core;

namespace DORDANOR.VELLELIO.Components.View
{
    /// <summary>
    /// The view model of a signal-path connector: its identifier and the name shown for it.
    /// </summary>
    public interface ISignalPathConnectorViewModel
    {
        IIdentifier Id { get; }

        string ConnectorName { get; }
    }
}
