/*
 * Creates an instance of a requested type; T must be a reference type.
 */
namespace BraleRa.Wpf.Factories
{
    public interface IViewModelFactory
    {
        T Create<T>() where T : class;
    }
}
