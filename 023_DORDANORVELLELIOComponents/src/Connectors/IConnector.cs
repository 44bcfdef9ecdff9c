using DORDANOR.Common.Core;

namespace DORDANOR.VELLELIO.Components.Connectors
{
    /// <summary>
    /// A connector of a component, identified within its component.
    /// </summary>
    public interface IConnector
    {
        IIdentifier Id { get; }
    }
}
