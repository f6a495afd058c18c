/*
 * Relative route templates for the server API, grouped by resource: login and session, folders,
 * files, tasks, jobs, job info, job board, shared files and Siz libraries. A placeholder in
 * braces, such as {id} or {jobLogicalId}, must be replaced with a real value before the route is
 * requested. Some templates carry a query string with placeholders inside it.
 */
namespace BraleRa.Wpf.Model.API
{
    /// <summary>
    /// All the RALDEMEX API Route side are being defined here.
    /// Example Login() controller is auto generated name as Login in API side we can invoke this for our "Login" API endpoint.
    /// </summary>
    public static class Endpoints
    {
        /// <summary>
        /// Routes have no leading slash and no host, so they are combined with a base address at
        /// call time.
        /// </summary>
        public const string Login = "login";

        public const string KeepAlive = "session/keepalive";

        public const string CreateFolder = "folder";

        /// <summary>
        /// Shares the folder/{id} prefix with GetFolder; only the ownedby suffix separates the two.
        /// </summary>
        public const string FolderChangeOwnedBy = "folder/{id}/ownedby";

        public const string GetFolders = "folders";

        public const string GetFolder = "folder/{id}";

        public const string GetFolderByJobLogicalId = "folder/byjoblogicalid/{jobLogicalId}";

        public const string FolderExistsByJob = "folder/existsbyjob/{jobLogicalId}";

        /// <summary>
        /// The query string is part of the template, so {jobId} is filled in the same way as a path
        /// placeholder.
        /// </summary>
        public const string GetTasks = "tasks?jobId={jobId}";

        public const string UpdateFile = "file/{id}";

        public const string UploadMultipleFiles = "files/content";

        public const string GetFilesByFolderId = "files/{folderid}";

        /// <summary>
        /// A search term or code that contains reserved URL characters needs escaping before it is
        /// put into a query placeholder.
        /// </summary>
        public const string SearchJobFolders = "jobfolders/search?searchTerm={searchTerm}";

        public const string DownloadFile = "files/{id}/content";

        public const string DownloadFilesBatch = "files/batch";

        public const string GetJobLogicalId = "joblogicalid?dealerCode={dealerCode}&number={number}";

        public const string GetJobs = "jobs";

        public const string CreateTask = "task";

        public const string DeleteTask = "task/{id}";

        /// <summary>
        /// DeleteTask and UpdateTask hold the same route, so only the HTTP verb distinguishes them.
        /// </summary>
        public const string UpdateTask = "task/{id}";

        // JobInfoUrl
        public const string GetJobInfoTags = "jobinfo/folderId?folderId={id}";

        public const string SaveJobInfo = "jobinfo";

        public const string SaveQuoteUrl = "jobinfo/quoteurl/{jobLogicalId}";

        // Save BOM & DXF Url
        public const string SaveBomUrl = "folder/bomurl/{folderid}";

        public const string SaveAsmUrl = "folder/asmurl/{folderid}";

        public const string GetJobBoard = "jobboard/all";
        /// <summary>
        /// Unlike GetJobBoard, which has no placeholder, the history route needs a board id.
        /// </summary>
        public const string GetJobBoardHistory = "jobboard/{id}/logs";

        public const string CreateJobBoard = "jobboard";

        public const string UpdateJobBoard = "jobboard/{id}";

        public const string GetJobBoardByFolderID = "jobboard/folder/{folderid}";

        public const string GetJobBoardDefaults = "jobboard/defaults";

        public const string GetSharedFiles = "sharedfiles/{jobLogicalId}";

        public const string UploadSharedFiles = "sharedfiles/{jobLogicalId}/content";

        public const string GetSoldType = "jobsoldtype/{jobLogicalId}";

        public const string GetAllLibraries = "sizlibraries";

        public const string CreateLibrary = "sizlibraries/createlibrary";

        /// <summary>
        /// AddLibraryFile below holds this same route string, so either name reaches the same
        /// endpoint.
        /// </summary>
        public const string AddFileToLibrary = "sizlibraries/file";

        public const string AddFilesToLibraryBatch = "sizlibraries/file/batch";

        public const string DeleteLibrary = "sizlibraries/library/{id}";

        public const string DeleteLibraryFile = "sizlibraries/file/{id}";

        public const string GetLibrary = "sizlibraries/{id}";

        public const string GetFilesByLibrary = "sizlibraries/{id}/files";

        /// <summary>
        /// UpdatedFile and UpdatedLibrary carry no id in the route.
        /// </summary>
        public const string UpdatedFile = "sizlibraries/updatefile";

        public const string UpdatedLibrary = "sizlibraries/updateLibrary";

        public const string AddLibraryFile = "sizlibraries/file";

        public const string AssignLibraryToJob = "sizlibraries/assign";

        public const string GetAssignedLibraryByJob = "sizlibraries/assigned/{jobLogicalId}";
    }
}
