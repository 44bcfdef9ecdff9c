using System.ComponentModel;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// A multi sub layer component where the layers are numbered from 0 to number of layers - 1.
    /// </summary>
    public interface IMultiSubLayerComponent
    {
        /// <summary>
        /// Current sizes per layer. The lists are indexed by layer number from 0 to
        /// SubCompLayersCount - 1.
        /// </summary>
        IBindingList SubCompHeight { get; }

        IBindingList SubCompWidth { get; }

        IBindingList SubCompDepth { get; }

        /// <summary>
        /// Original sizes, kept separately from the current values.
        /// </summary>
        IBindingList SubCompOrigHeight { get; }

        IBindingList SubCompOrigWidth { get; }

        IBindingList SubCompOrigDepth { get; }

        int SubCompPartRows { get; }

        int SubCompPartColoums { get; }

        /// <summary>
        /// Upper bound for layer indices in the lists above.
        /// </summary>
        int SubCompLayersCount { get; }
    }
}
