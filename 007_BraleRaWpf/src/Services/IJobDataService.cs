/*
 * Holds the open job's data, folder path and optional logical id, and registers IJobDataListener
 * subscribers. It opens, uploads and closes a job by folder path, and sets its Po, Bom and Asm
 * URLs.
 */
using BraleRa.Wpf.Model;

namespace BraleRa.Wpf.Services
{
    public interface IJobDataService
    {
        void Subscribe(IJobDataListener listener);

        void UnSubscribe(IJobDataListener listener);

        JobDataModel Data { get; }

        string FolderPath { get; }

        Guid? JobLogicalId { get; }

        Task UploadJobAsync(string folderPath);

        Task OpenJobAsync(string folderPath);

        Task SetPoUrlAsync(string url);

        Task SetBomUrlAsync(string url);

        Task SetAsmUrlAsync(string url);

        Task CloseAsync();
    }
}
