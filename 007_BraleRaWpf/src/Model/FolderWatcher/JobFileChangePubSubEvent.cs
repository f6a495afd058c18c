/*
 * Prism event that hands a JobFileSystemEventArgs to every subscriber.
 */
using Prism.Events;

namespace BraleRa.Wpf.Model.FolderWatcher
{
    public class JobFileChangePubSubEvent : PubSubEvent<JobFileSystemEventArgs>
    {
    }
}
