using System;

namespace Visualizer.Tools
{
    /// <summary>
    /// Interface definition to be implemented by 
    /// a class wishing to consume notification using 
    /// the weak event pattern.
    /// </summary>
    /// <typeparam name="T_Event">An event type that is to be managed by the weak event pattern.</typeparam>
    /// <typeparam name="T_EventArgs">An event args type corresponding to T_Event that is to be managed by the weak event pattern.</typeparam>
    public interface IWeakSubscriber<T_Event, T_EventArgs> : IDisposable
    {
        /// <summary>
        /// The event handler associated with the event notification.
        /// </summary>
        void SourceEventHandlerCallback(object sender, T_EventArgs arg);
    }
}
