using System.Collections.Specialized;
using System.ComponentModel;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// A view on numeric data that enables the presentation independent of the runtime type (<see cref="VizTypeDouble"/>, <see cref="VizTypeLong"/>, 
    /// <see cref="VizTypeTable"/>).
    /// </summary>
    public interface INumericDataSeries : INotifyPropertyChanged
    {
        /// <summary>
        /// The values of independent variables.
        /// </summary>
        ValueSeries XValues { get; }

        /// <summary>
        /// The values of depdendent variables.
        /// </summary>
        ValueSeries YValues { get; }

        /// <summary>
        /// An identification that is stable across different objects of a tree.
        /// </summary>
        string PathnameLogical { get; }

        /// <summary>
        /// Whether x values are categorical.
        /// </summary>
        bool IsCategorical { get; }

        /// <summary>
        /// Event to indicate that something is removed from this series, so the series cannot be used anymore.
        /// </summary>
        event StructureChangeNotification Removing;
    }

    /// <summary>
    /// Delegate for structure change notification.
    /// </summary>
    /// <param name="obj">Object that contains itself the changed object.</param>
    /// <param name="e">Event args.</param>
    public delegate void StructureChangeNotification(object obj, NotifyCollectionChangedEventArgs e);
}
