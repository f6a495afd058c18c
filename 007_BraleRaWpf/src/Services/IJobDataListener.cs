/*
 * Receives job data change notifications as an awaitable callback.
 */
namespace BraleRa.Wpf.Services
{
    public interface IJobDataListener
    {
        Task OnJobDataChangedAsync(JobDataChangedEventArgs e);
    }
}
