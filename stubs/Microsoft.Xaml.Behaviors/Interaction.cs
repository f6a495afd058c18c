// Stands in for Microsoft.Xaml.Behaviors.Interaction and BehaviorCollection (Microsoft.Xaml.Behaviors.Wpf, not
// served): the attached collection behind <b:Interaction.Behaviors>; a behavior added to it is attached to the
// element, a removed one detached.
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/xaml/behaviors", "Microsoft.Xaml.Behaviors")]
[assembly: XmlnsPrefix("http://schemas.microsoft.com/xaml/behaviors", "b")]

namespace Microsoft.Xaml.Behaviors;

public static class Interaction
{
    // Registered under another name, as in the original, so XAML always goes through GetBehaviors and adds to the
    // element's own collection.
    private static readonly DependencyProperty BehaviorsProperty =
        DependencyProperty.RegisterAttached("ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction),
            new FrameworkPropertyMetadata(null));

    public static BehaviorCollection GetBehaviors(DependencyObject obj)
    {
        var behaviors = (BehaviorCollection?)obj.GetValue(BehaviorsProperty);
        if (behaviors == null)
        {
            behaviors = new BehaviorCollection();
            obj.SetValue(BehaviorsProperty, behaviors);
            behaviors.Attach(obj);
        }
        return behaviors;
    }
}

public sealed class BehaviorCollection : FreezableCollection<Behavior>
{
    private DependencyObject? _associatedObject;

    public BehaviorCollection()
    {
        ((INotifyCollectionChanged)this).CollectionChanged += OnCollectionChanged;
    }

    public void Attach(DependencyObject dependencyObject)
    {
        _associatedObject = dependencyObject;
        foreach (var behavior in this)
            behavior.Attach(dependencyObject);
    }

    private void OnCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        if (_associatedObject == null)
            return;
        if (e.Action == NotifyCollectionChangedAction.Reset)
            return;
        foreach (Behavior behavior in e.OldItems ?? Array.Empty<Behavior>())
            behavior.Detach();
        foreach (Behavior behavior in e.NewItems ?? Array.Empty<Behavior>())
            behavior.Attach(_associatedObject);
    }

    protected override Freezable CreateInstanceCore() => new BehaviorCollection();
}
