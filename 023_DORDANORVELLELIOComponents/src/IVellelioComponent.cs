using System.Collections.Generic;
using DORDANOR.Common.Core;
using DORDANOR.VELLELIO.Components.View;

namespace DORDANOR.VELLELIO.Components
{
    /// <summary>
    /// A VELLELIO component as the native host hands it to the managed access layer (016):
    /// its identifier, its model with the connectors, and its 2D view models per modeling context.
    /// </summary>
    public interface IVellelioComponent
    {
        IIdentifier Id { get; }

        IComponentModel ComponentModel { get; }

        /// <summary>
        /// The 2D view model of each modeling context the component is drawn in.
        /// </summary>
        IDictionary<ModelingContext, IVellelioComponentPart2DViewModel> ViewModels2D { get; }
    }
}
