// Stands in for Prism.Ioc (IContainerRegistry, IContainerProvider, IContainerExtension, ContainerLocator and the
// generic RegisterSingleton/RegisterInstance/RegisterDialog/Resolve shortcuts) of the Prism library, not served. The
// container hands on to Microsoft.Extensions.DependencyInjection: registrations go into an IServiceCollection, and the
// provider is built on the first Resolve. As with Prism's default container, a concrete class that nobody registered
// is still created (transient), its constructor arguments resolved the same way.
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;

namespace Prism.Ioc;

public interface IContainerProvider
{
    object Resolve(Type type);
}

public interface IContainerRegistry
{
    IContainerRegistry Register(Type from, Type to);
    IContainerRegistry RegisterSingleton(Type from, Type to);
    IContainerRegistry RegisterInstance(Type type, object instance);
}

public interface IContainerExtension : IContainerProvider, IContainerRegistry
{
    void FinalizeExtension();
}

/// <summary>The view and view model registered as a dialog under a name.</summary>
public sealed record DialogRegistration(string Name, Type ViewType, Type ViewModelType);

public static class IContainerRegistryExtensions
{
    public static IContainerRegistry RegisterSingleton<TFrom, TTo>(this IContainerRegistry registry) where TTo : TFrom =>
        registry.RegisterSingleton(typeof(TFrom), typeof(TTo));

    public static IContainerRegistry RegisterSingleton<T>(this IContainerRegistry registry) =>
        registry.RegisterSingleton(typeof(T), typeof(T));

    public static IContainerRegistry RegisterInstance<T>(this IContainerRegistry registry, T instance) where T : class =>
        registry.RegisterInstance(typeof(T), instance);

    /// <summary>Registers a dialog view with its view model under a name (the view's class name by default).</summary>
    public static IContainerRegistry RegisterDialog<TView, TViewModel>(this IContainerRegistry registry, string? name = null) =>
        registry.RegisterInstance(typeof(DialogRegistration), new DialogRegistration(name ?? typeof(TView).Name, typeof(TView), typeof(TViewModel)));
}

public static class IContainerProviderExtensions
{
    public static T Resolve<T>(this IContainerProvider provider) => (T)provider.Resolve(typeof(T));
}

public static class ContainerLocator
{
    private static IContainerExtension? _current;

    public static IContainerExtension Current =>
        _current ?? throw new InvalidOperationException("No container has been set: call ContainerLocator.SetContainerExtension first.");

    public static IContainerProvider Container => Current;

    public static void SetContainerExtension(IContainerExtension container) => _current = container;
}

/// <summary>The container: an IServiceCollection until the first Resolve, then the provider built from it.</summary>
public class ServiceProviderContainerExtension : IContainerExtension, IServiceProvider
{
    private ServiceProvider? _provider;

    public ServiceProviderContainerExtension(IServiceCollection? services = null)
    {
        Services = services ?? new ServiceCollection();
        Services.AddSingleton<IContainerExtension>(this);
        Services.AddSingleton<IContainerProvider>(this);
        Services.AddSingleton<IContainerRegistry>(this);
    }

    /// <summary>The registrations; add to it (e.g. AddLogging) before the first Resolve.</summary>
    public IServiceCollection Services { get; }

    public void FinalizeExtension()
    {
        if (_provider != null)
            return;
        AddConcreteDependencies();
        _provider = Services.BuildServiceProvider();
    }

    public IContainerRegistry Register(Type from, Type to) => Add(ServiceDescriptor.Transient(from, to));

    public IContainerRegistry RegisterSingleton(Type from, Type to) => Add(ServiceDescriptor.Singleton(from, to));

    public IContainerRegistry RegisterInstance(Type type, object instance) => Add(ServiceDescriptor.Singleton(type, instance));

    public object Resolve(Type type)
    {
        FinalizeExtension();
        var service = _provider!.GetService(type);
        if (service != null)
            return service;
        if (!CanCreate(type))
            throw new InvalidOperationException($"No registration for {type.FullName}.");
        return Create(type);
    }

    object? IServiceProvider.GetService(Type serviceType)
    {
        FinalizeExtension();
        return _provider!.GetService(serviceType) ?? (CanCreate(serviceType) ? Create(serviceType) : null);
    }

    private IContainerRegistry Add(ServiceDescriptor descriptor)
    {
        if (_provider != null)
            throw new InvalidOperationException("Registrations must be made before the first Resolve.");
        Services.Add(descriptor);
        return this;
    }

    /// <summary>The program's own concrete classes; framework types (string, Uri, Window...) are never made up.</summary>
    private static bool CanCreate(Type type)
    {
        if (!type.IsClass || type.IsAbstract || type.ContainsGenericParameters || typeof(Delegate).IsAssignableFrom(type))
            return false;
        var assembly = type.Assembly.GetName().Name ?? string.Empty;
        return !(assembly.StartsWith("System", StringComparison.Ordinal) || assembly.StartsWith("Microsoft", StringComparison.Ordinal)
                 || assembly.StartsWith("Presentation", StringComparison.Ordinal)
                 || assembly is "mscorlib" or "netstandard" or "WindowsBase");
    }

    /// <summary>Calls the constructor with the most parameters that can all be supplied.</summary>
    private object Create(Type type)
    {
        var isService = _provider!.GetRequiredService<IServiceProviderIsService>();
        bool CanSupply(ParameterInfo p) => isService.IsService(p.ParameterType) || p.HasDefaultValue || CanCreate(p.ParameterType);

        var constructor = type.GetConstructors()
            .OrderByDescending(c => c.GetParameters().Length)
            .FirstOrDefault(c => c.GetParameters().All(CanSupply))
            ?? throw new InvalidOperationException($"No constructor of {type.FullName} can be satisfied by the container.");

        var arguments = constructor.GetParameters().Select(p =>
        {
            if (isService.IsService(p.ParameterType))
                return _provider!.GetRequiredService(p.ParameterType);
            if (p.HasDefaultValue)
                return p.DefaultValue;
            return Create(p.ParameterType);
        }).ToArray();
        return constructor.Invoke(arguments);
    }

    /// <summary>
    /// Registered classes may take concrete classes that nobody registered (e.g. a view model); those are added as
    /// transient so the built provider can create them, as Prism's default container does.
    /// </summary>
    private void AddConcreteDependencies()
    {
        var pending = new Queue<Type>(Services.Select(d => d.ImplementationType).OfType<Type>());
        var seen = new HashSet<Type>();
        while (pending.Count > 0)
        {
            var type = pending.Dequeue();
            if (!seen.Add(type) || type.ContainsGenericParameters)
                continue;
            foreach (var parameter in type.GetConstructors().SelectMany(c => c.GetParameters()))
            {
                var dependency = parameter.ParameterType;
                if (CanCreate(dependency) && !parameter.HasDefaultValue && Services.All(d => d.ServiceType != dependency))
                {
                    Services.AddTransient(dependency);
                    pending.Enqueue(dependency);
                }
            }
        }
    }
}
