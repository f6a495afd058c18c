// Stands in for Prism.Events (IEventAggregator, EventAggregator, EventBase, PubSubEvent<T>, SubscriptionToken) of the
// Prism library, not served: one event object per event type; Publish calls the subscribers on the publisher's thread.
// As in Prism, a subscription holds its subscriber weakly, so a collected subscriber stops receiving.
using System.Reflection;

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

public sealed class SubscriptionToken
{
}

public class PubSubEvent<TPayload> : EventBase
{
    private sealed class Subscription
    {
        // A static method has no target; an instance method's target is held weakly.
        private readonly WeakReference? _target;
        public MethodInfo Method { get; }
        public SubscriptionToken Token { get; } = new();

        public Subscription(Action<TPayload> action)
        {
            _target = action.Target == null ? null : new WeakReference(action.Target);
            Method = action.Method;
        }

        public object? Target => _target?.Target;

        public bool IsAlive => _target == null || _target.IsAlive;

        public Action<TPayload>? GetAction()
        {
            if (_target == null)
                return (Action<TPayload>)Method.CreateDelegate(typeof(Action<TPayload>));
            var target = _target.Target;
            return target == null ? null : (Action<TPayload>)Method.CreateDelegate(typeof(Action<TPayload>), target);
        }
    }

    private readonly List<Subscription> _subscriptions = new();

    public SubscriptionToken Subscribe(Action<TPayload> action)
    {
        ArgumentNullException.ThrowIfNull(action);
        var subscription = new Subscription(action);
        lock (_subscriptions)
        {
            _subscriptions.Add(subscription);
        }
        return subscription.Token;
    }

    public void Unsubscribe(Action<TPayload> subscriber)
    {
        lock (_subscriptions)
        {
            var match = _subscriptions.FirstOrDefault(s => s.Method == subscriber.Method && ReferenceEquals(s.Target, subscriber.Target));
            if (match != null)
                _subscriptions.Remove(match);
        }
    }

    public void Unsubscribe(SubscriptionToken token)
    {
        lock (_subscriptions)
        {
            _subscriptions.RemoveAll(s => s.Token == token);
        }
    }

    public void Publish(TPayload payload)
    {
        List<Action<TPayload>> actions;
        lock (_subscriptions)
        {
            _subscriptions.RemoveAll(s => !s.IsAlive);
            actions = _subscriptions.Select(s => s.GetAction()).OfType<Action<TPayload>>().ToList();
        }
        foreach (var action in actions)
            action(payload);
    }
}
