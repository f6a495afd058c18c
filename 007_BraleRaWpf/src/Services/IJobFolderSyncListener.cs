/*
 * Callbacks for a completed sync and for an update to a named sync property.
 */
namespace BraleRa.Wpf.Services
{
    public interface IJobFolderSyncListener
    {
        Task OnSyncCompletedAsync();

        Task OnJobFolderSyncPropertyUpdatedAsync(string name);
    }
}
