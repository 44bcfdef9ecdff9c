using System.ComponentModel;

namespace Visualizer.Tools
{
    /// <summary>
    /// interface to provide public access to the event courier
    /// </summary>
    public interface IBindingListWithCourier : IBindingList
    {
        /// <summary>
        /// gets the event courier
        /// </summary>
        EventCourier<ListChangedEventHandler, ListChangedEventArgs> Courier { get; }

        /// <summary>
        /// gets a new list with the same items and a courier of its own
        /// </summary>
        IBindingListWithCourier Copy();
    }
}
