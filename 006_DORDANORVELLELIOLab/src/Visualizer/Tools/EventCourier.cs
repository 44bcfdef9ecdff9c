using System;
using System.Collections.Generic;
using System.Linq;

namespace Visualizer.Tools
{
    /// <summary>
    /// Singlecase event relay.
    /// This object will solve cases where we had to manually instantiate multiple pathways to a single event.
    /// For code maintenance purpose and to simplify the code, use this and allow update of every event receiver.
    /// be advised. The order of event invokation maybe not-graranteed.
    /// </summary>
    public class EventCourier<T_Event, T_EventArgs> : IDisposable
    {
        /// <summary>
        /// Subscribe to receive event from this courier.
        /// </summary>
        public void RegisterSubscriber(IWeakSubscriber<T_Event, T_EventArgs> subscriber)
        {
            // Subscribers added while an event is being relayed are parked, because adding to a
            // list that is being enumerated throws; they receive events from the next one on.
            if (handlingEvent)
            {
                _temporary.Add(subscriber);
                return;
            }//end if.

            _subscribers.Add(subscriber);
        }

        /// <summary>
        /// Unsubscribe from receiving the event.
        /// </summary>
        public void UnregisterSubscriber(IWeakSubscriber<T_Event, T_EventArgs> subscriber)
        {
            _subscribers.Remove(subscriber);
        }

        //track event handling state.
        private bool handlingEvent = false;

        /// <summary>
        /// Invoke this event. This event will be forwarded to all instance that had been attached using <see cref="RegisterSubscriber(IWeakSubscriber{T_Event, T_EventArgs})"/> method.
        /// <see cref="SourceEventHandlerCallback(object, T_EventArgs)"/> method will be triggered for each of the attached subscriber.
        /// </summary>
        public void SourceEventHandler(object sender, T_EventArgs arg)
        {
            // Marks the relay as running so that registrations made by a callback are deferred.
            handlingEvent = true;

            foreach (var v in _subscribers.ToList())
                v.SourceEventHandlerCallback(sender, arg);

            // Parked subscribers move in only after the loop has finished, then the parking list
            // is emptied so none is added twice.
            foreach (var v in _temporary)
                _subscribers.Add(v);

            _temporary.Clear();

            handlingEvent = false;
        }

        private IList<IWeakSubscriber<T_Event, T_EventArgs>> _subscribers = new List<IWeakSubscriber<T_Event, T_EventArgs>>();

        /// <summary>
        /// track temporary subscribers.
        /// Anyone added during event handling will be registered on this list and will be transfered to 
        /// actual subscription list once the event is handled.
        /// </summary>
        private IList<IWeakSubscriber<T_Event, T_EventArgs>> _temporary = new List<IWeakSubscriber<T_Event, T_EventArgs>>();

        /// <summary>
        /// Clean-up for disposal.
        /// </summary>
        public void Dispose()
        {
            _subscribers?.Clear();
            _temporary?.Clear();
        }//end dispose.
    }//end EventCourier class.
}//end Visualizer.Tools.
