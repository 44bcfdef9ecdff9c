// Stand-in for the Prism.Events part of Prism (not served here): an event aggregator that keeps one
// event object per event type and delivers each Publish to the current subscribers, synchronously.
using System;
using System.Collections.Generic;

namespace Prism.Events
{
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (_events)
            {
                if (!_events.TryGetValue(typeof(TEventType), out var existing))
                {
                    existing = new TEventType();
                    _events.Add(typeof(TEventType), existing);
                }
                return (TEventType)existing;
            }
        }
    }

    public abstract class EventBase
    {
        /// <summary>
        /// This stub holds subscribers by strong reference, so a subscriber stays alive until it
        /// unsubscribes. Prism's default Subscribe keeps only a weak reference and returns a
        /// SubscriptionToken, which these Subscribe methods do not.
        /// </summary>
        private readonly List<Delegate> _subscribers = new List<Delegate>();

        protected void Add(Delegate subscriber)
        {
            lock (_subscribers) _subscribers.Add(subscriber);
        }

        protected void Remove(Delegate subscriber)
        {
            lock (_subscribers) _subscribers.Remove(subscriber);
        }

        protected IEnumerable<Delegate> Current()
        {
            lock (_subscribers) return _subscribers.ToArray();
        }
    }

    public class PubSubEvent : EventBase
    {
        public void Subscribe(Action action) => Add(action);

        public void Unsubscribe(Action action) => Remove(action);

        public void Publish()
        {
            foreach (Action subscriber in Current()) subscriber();
        }
    }

    public class PubSubEvent<TPayload> : EventBase
    {
        public void Subscribe(Action<TPayload> action) => Add(action);

        public void Unsubscribe(Action<TPayload> action) => Remove(action);

        public void Publish(TPayload payload)
        {
            foreach (Action<TPayload> subscriber in Current()) subscriber(payload);
        }
    }
}
