// Stands in for Prism.Ioc (IContainerRegistry, IContainerProvider, IContainerExtension, ContainerLocator and the
// generic Register/Resolve shortcuts) of the Prism library, not served. The container hands on to
// Microsoft.Extensions.DependencyInjection: registrations go into an IServiceCollection, and the provider is built on
// the first Resolve. As with Prism's default container, a concrete class that nobody registered is still created
// (transient), its constructor arguments resolved the same way.
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;

namespace Prism.Ioc;

public interface IContainerProvider
{
    object Resolve(Type type);
    object Resolve(Type type, params (Type Type, object Instance)[] parameters);
    bool IsRegistered(Type type);
}

public interface IContainerRegistry
{
    IContainerRegistry Register(Type from, Type to);
    IContainerRegistry Register(Type type, Func<IContainerProvider, object> factory);
    IContainerRegistry RegisterSingleton(Type from, Type to);
    IContainerRegistry RegisterSingleton(Type type, Func<IContainerProvider, object> factory);
    IContainerRegistry RegisterInstance(Type type, object instance);
    bool IsRegistered(Type type);
}

public interface IContainerExtension : IContainerProvider, IContainerRegistry
{
    void FinalizeExtension();
}

/// <summary>The view (and optional view model) registered as a dialog under a name.</summary>
public sealed record DialogRegistration(string Name, Type ViewType, Type? ViewModelType);

public static class IContainerRegistryExtensions
{
    public static IContainerRegistry Register<TFrom, TTo>(this IContainerRegistry registry) where TTo : TFrom =>
        registry.Register(typeof(TFrom), typeof(TTo));

    public static IContainerRegistry Register<T>(this IContainerRegistry registry) =>
        registry.Register(typeof(T), typeof(T));

    public static IContainerRegistry Register<T>(this IContainerRegistry registry, Func<IContainerProvider, T> factory) where T : class =>
        registry.Register(typeof(T), c => factory(c));

    public static IContainerRegistry RegisterSingleton<TFrom, TTo>(this IContainerRegistry registry) where TTo : TFrom =>
        registry.RegisterSingleton(typeof(TFrom), typeof(TTo));

    public static IContainerRegistry RegisterSingleton<T>(this IContainerRegistry registry) =>
        registry.RegisterSingleton(typeof(T), typeof(T));

    public static IContainerRegistry RegisterSingleton<T>(this IContainerRegistry registry, Func<IContainerProvider, T> factory) where T : class =>
        registry.RegisterSingleton(typeof(T), c => factory(c));

    public static IContainerRegistry RegisterInstance<T>(this IContainerRegistry registry, T instance) where T : class =>
        registry.RegisterInstance(typeof(T), instance);

    /// <summary>Registers a dialog view with its view model under a name (the view's class name by default).</summary>
    public static IContainerRegistry RegisterDialog<TView, TViewModel>(this IContainerRegistry registry, string? name = null) =>
        registry.RegisterInstance(typeof(DialogRegistration), new DialogRegistration(name ?? typeof(TView).Name, typeof(TView), typeof(TViewModel)));

    /// <summary>Registers a dialog view whose view model is found by name: Views.XView gives ViewModels.XViewModel.</summary>
    public static IContainerRegistry RegisterDialog<TView>(this IContainerRegistry registry, string? name = null) =>
        registry.RegisterInstance(typeof(DialogRegistration), new DialogRegistration(name ?? typeof(TView).Name, typeof(TView), null));
}

public static class IContainerProviderExtensions
{
    public static T Resolve<T>(this IContainerProvider provider) => (T)provider.Resolve(typeof(T));

    public static T Resolve<T>(this IContainerProvider provider, params (Type Type, object Instance)[] parameters) =>
        (T)provider.Resolve(typeof(T), parameters);

    public static bool IsRegistered<T>(this IContainerProvider provider) => provider.IsRegistered(typeof(T));
}

public static class ContainerLocator
{
    private static IContainerExtension? _current;

    public static IContainerExtension Current =>
        _current ?? throw new InvalidOperationException("No container has been set: call ContainerLocator.SetContainerExtension first.");

    public static IContainerProvider Container => Current;

    public static void SetContainerExtension(IContainerExtension container) => _current = container;

    public static void ResetContainer() => _current = null;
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

    /// <summary>The built provider (built here if no Resolve has built it yet).</summary>
    public IServiceProvider Instance
    {
        get
        {
            FinalizeExtension();
            return _provider!;
        }
    }

    public void FinalizeExtension()
    {
        if (_provider != null)
            return;
        AddConcreteDependencies();
        _provider = Services.BuildServiceProvider();
    }

    public IContainerRegistry Register(Type from, Type to) => Add(ServiceDescriptor.Transient(from, to));

    public IContainerRegistry Register(Type type, Func<IContainerProvider, object> factory) =>
        Add(ServiceDescriptor.Transient(type, _ => factory(this)));

    public IContainerRegistry RegisterSingleton(Type from, Type to) => Add(ServiceDescriptor.Singleton(from, to));

    public IContainerRegistry RegisterSingleton(Type type, Func<IContainerProvider, object> factory) =>
        Add(ServiceDescriptor.Singleton(type, _ => factory(this)));

    public IContainerRegistry RegisterInstance(Type type, object instance) => Add(ServiceDescriptor.Singleton(type, instance));

    public bool IsRegistered(Type type) => _provider != null
        ? _provider.GetRequiredService<IServiceProviderIsService>().IsService(type)
        : Services.Any(d => d.ServiceType == type);

    public object Resolve(Type type) => Resolve(type, Array.Empty<(Type, object)>());

    public object Resolve(Type type, params (Type Type, object Instance)[] parameters)
    {
        FinalizeExtension();
        if (parameters.Length == 0)
        {
            var service = _provider!.GetService(type);
            if (service != null)
                return service;
        }
        if (!CanCreate(type))
            throw new InvalidOperationException($"No registration for {type.FullName}.");
        return Create(type, parameters);
    }

    object? IServiceProvider.GetService(Type serviceType)
    {
        FinalizeExtension();
        return _provider!.GetService(serviceType) ?? (CanCreate(serviceType) ? Create(serviceType, Array.Empty<(Type, object)>()) : null);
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
    private object Create(Type type, (Type Type, object Instance)[] parameters)
    {
        var isService = _provider!.GetRequiredService<IServiceProviderIsService>();
        bool CanSupply(ParameterInfo p) =>
            parameters.Any(x => p.ParameterType.IsAssignableFrom(x.Type)) || isService.IsService(p.ParameterType)
            || p.HasDefaultValue || CanCreate(p.ParameterType);

        var constructor = type.GetConstructors()
            .OrderByDescending(c => c.GetParameters().Length)
            .FirstOrDefault(c => c.GetParameters().All(CanSupply))
            ?? throw new InvalidOperationException($"No constructor of {type.FullName} can be satisfied by the container.");

        var arguments = constructor.GetParameters().Select(p =>
        {
            foreach (var given in parameters)
            {
                if (p.ParameterType.IsAssignableFrom(given.Type))
                    return given.Instance;
            }
            if (isService.IsService(p.ParameterType))
                return _provider!.GetRequiredService(p.ParameterType);
            if (p.HasDefaultValue)
                return p.DefaultValue;
            return Create(p.ParameterType, Array.Empty<(Type, object)>());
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
