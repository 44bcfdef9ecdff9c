using System.Collections.Generic;

namespace DORDANOR.VELLELIO.Components.View
{
    /// <summary>
    /// The 2D view model of a component in one modeling context.
    /// </summary>
    public interface IVellelioComponentPart2DViewModel
    {
        IEnumerable<ISignalPathConnectorViewModel> SignalPathConnectors { get; }
    }
}
