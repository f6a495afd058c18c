/*
 * Holds relative API route templates, where braced parts such as {id} or {jobId} are placeholders
 * to substitute before a request.
 */
namespace BraleRa.Wpf.Model.API;

/// <summary>
/// API endpoint routes
/// </summary>
public static class Endpoints
{
    public const string Login = "login";

    // Folder
    public const string CreateFolder = "folder";
    /// <summary>
    /// UpdateFolder and GetFolder share one path, so the route alone does not tell them apart.
    /// </summary>
    public const string UpdateFolder = "folder/{id}";
    public const string GetFolders = "folders";
    public const string GetFolder = "folder/{id}";


    // Task
    public const string GetTasks = "tasks?jobId={jobId}";

    // File
    public const string GetFile = "file/{id}";
    public const string CreateFile = "file/create";
    public const string UpdateFile = "file/{id}";
    /// <summary>
    /// This is the same path as DownloadFile, so upload and download differ only outside this
    /// string.
    /// </summary>
    public const string UploadFile = "file/{id}/content";
    public const string UploadMultipleFiles = "files/content";
    public const string DownloadFile = "file/{id}/content";

    // Job
    public const string GetJobId = "job-id?dealerCode={dealerCode}&number={number}";
    public const string GetJobs = "jobs";

    public const string CreateTask = "task";
    public const string DeleteTask = "task/{id}";
    public const string UpdateTask = "task/{id}";
}
