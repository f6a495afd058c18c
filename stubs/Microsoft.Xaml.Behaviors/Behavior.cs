// Stands in for Microsoft.Xaml.Behaviors.Behavior / Behavior<T> (Microsoft.Xaml.Behaviors.Wpf, not served): an object
// attached to an element (AssociatedObject) that hooks its events in OnAttached and unhooks them in OnDetaching.
// It is a Freezable so that, placed in XAML under Interaction.Behaviors, its bindings see the element's DataContext.
using System.Windows;
using System.Windows.Media.Animation;

namespace Microsoft.Xaml.Behaviors;

public abstract class Behavior : Animatable
{
    private readonly Type _associatedType;
    private DependencyObject? _associatedObject;

    protected Behavior(Type associatedType)
    {
        _associatedType = associatedType;
    }

    protected DependencyObject? AssociatedObject => _associatedObject;

    public void Attach(DependencyObject dependencyObject)
    {
        if (ReferenceEquals(dependencyObject, _associatedObject))
            return;
        if (_associatedObject != null)
            throw new InvalidOperationException("A behavior can be attached to one element only.");
        if (dependencyObject != null && !_associatedType.IsInstanceOfType(dependencyObject))
            throw new InvalidOperationException($"{GetType().Name} can only be attached to a {_associatedType.Name}.");

        WritePreamble();
        _associatedObject = dependencyObject;
        WritePostscript();
        OnAttached();
    }

    public void Detach()
    {
        OnDetaching();
        WritePreamble();
        _associatedObject = null;
        WritePostscript();
    }

    protected virtual void OnAttached()
    {
    }

    protected virtual void OnDetaching()
    {
    }

    protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType())!;
}

public abstract class Behavior<T> : Behavior where T : DependencyObject
{
    protected Behavior()
        : base(typeof(T))
    {
    }

    protected new T AssociatedObject => (T)base.AssociatedObject!;
}
