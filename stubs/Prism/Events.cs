// Stand-in for Prism's event aggregator (Prism.Events), written for this tool.
using System;
using System.Collections.Generic;

namespace Prism.Events
{
    public interface IEventAggregator
    {
        TEvent GetEvent<TEvent>() where TEvent : new();
    }

    /// <summary>
    /// Hands out one event object per event type, so publishers and subscribers meet on it.
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, object> _events = new Dictionary<Type, object>();

        public TEvent GetEvent<TEvent>() where TEvent : new()
        {
            if (!_events.TryGetValue(typeof(TEvent), out var existing))
            {
                existing = new TEvent();
                _events.Add(typeof(TEvent), existing);
            }
            return (TEvent)existing;
        }
    }

    public class PubSubEvent<TPayload>
    {
        private readonly List<Action<TPayload>> _subscribers = new List<Action<TPayload>>();

        public void Subscribe(Action<TPayload> action) => _subscribers.Add(action);

        public void Publish(TPayload payload)
        {
            foreach (var subscriber in _subscribers)
            {
                subscriber(payload);
            }
        }
    }
}
