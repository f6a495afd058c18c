namespace BraleRa.Wpf.Tests;

/// <summary>The job the program has open, as the job data service gives it (set by the test); nothing else of the service is used.</summary>
public sealed class OpenedJob : IJobDataService
{
    public JobDataModel Data { get; set; } = null!;
    public string FolderPath { get; set; } = string.Empty;
    public Guid? JobLogicalId { get; set; }

    public void Subscribe(IJobDataListener listener) { }
    public void UnSubscribe(IJobDataListener listener) { }
    public Task UploadJobAsync(string folderPath) => throw new NotSupportedException();
    public Task OpenJobAsync(string folderPath) => throw new NotSupportedException();
    public Task SetPoUrlAsync(string url) => throw new NotSupportedException();
    public Task SetBomUrlAsync(string url) => throw new NotSupportedException();
    public Task SetAsmUrlAsync(string url) => throw new NotSupportedException();
    public Task CloseAsync() => throw new NotSupportedException();
}
