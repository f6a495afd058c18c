/*
 * Mirrors SemaphoreSlim's wait and release pair; each completed wait needs a matching release.
 */
namespace BraleRa.Wpf.Model.Interfaces
{
    public interface ISemaphoreSlim
    {
        Task WaitAsync(CancellationToken cancellationToken = default);
        void Release();
    }
}
