// Stands in for Prism.Events (IEventAggregator, EventAggregator, EventBase, PubSubEvent<T>) of the Prism library, not
// served: one event object per event type; Publish calls the subscribers on the publisher's thread.
namespace Prism.Events;

public interface IEventAggregator
{
    TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
}

public class EventAggregator : IEventAggregator
{
    private readonly Dictionary<Type, EventBase> _events = new();

    public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
    {
        lock (_events)
        {
            if (!_events.TryGetValue(typeof(TEventType), out var existing))
            {
                existing = new TEventType();
                _events[typeof(TEventType)] = existing;
            }
            return (TEventType)existing;
        }
    }
}

public abstract class EventBase
{
}

public class PubSubEvent<TPayload> : EventBase
{
    private readonly List<Action<TPayload>> _subscriptions = new();

    public void Subscribe(Action<TPayload> action)
    {
        ArgumentNullException.ThrowIfNull(action);
        lock (_subscriptions)
        {
            _subscriptions.Add(action);
        }
    }

    /// <summary>Removes the subscription of the same method on the same object.</summary>
    public void Unsubscribe(Action<TPayload> subscriber)
    {
        lock (_subscriptions)
        {
            _subscriptions.Remove(subscriber);
        }
    }

    public void Publish(TPayload payload)
    {
        List<Action<TPayload>> actions;
        lock (_subscriptions)
        {
            actions = _subscriptions.ToList();
        }
        foreach (var action in actions)
            action(payload);
    }
}
