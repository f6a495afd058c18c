using Prism.Ioc;

namespace BraleRa.Wpf.Factories
{
    /// <summary>
    /// Creates view models through the application container, so their services are injected.
    /// </summary>
    public class ViewModelFactory : IViewModelFactory
    {
        public T Create<T>() where T : class => ContainerLocator.Container.Resolve<T>();
    }
}
