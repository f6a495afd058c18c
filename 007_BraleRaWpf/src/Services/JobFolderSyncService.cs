using AutoMapper;
using BraleRa.Wpf.Exceptions;
using BraleRa.Wpf.Model;
using BraleRa.Wpf.Services.PrismDialogService;
using BraleRa.Wpf.ViewModels;
using ALTENOR.Common.Dto;
using ALTENOR.Common.Infrastructure;
using ALTENOR.Common.Services;
using Microsoft.Extensions.Logging;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Threading;

namespace BraleRa.Wpf.Services
{
    /// <summary>
    /// Service that manages folder synchronization between local job and cloud-based folder
    /// </summary>
    public class JobFolderSyncService : IDisposable, IJobFolderSyncService, IJobDataListener
    {
        private readonly INotificationService _notificationService;
        private readonly IJobDataService _jobDataService;
        private readonly IHttpService _httpService;
        private readonly IFileSyncWhitelistService _fileSyncWhitelistService;
        private readonly Prism.Dialogs.IDialogService _dialogService;
        private readonly ILogger<JobFolderSyncService> _logger;
        private readonly OnlineFolderSelectionViewModel _onlineFolderSelectionService;
        private readonly IMapper _mapper;
        private readonly List<IJobFolderSyncListener> _listeners = [];

        // folder properties

        /// <summary>
        /// List of files in the synchronized folder. This collection is the main data structure that
        /// tracks which files are local, which are on the server, and their synchronization status.
        /// </summary>
        /// <remarks>
        /// This list is populated and updated by the <see cref="PerformSyncAsync"/> and other
        /// synchronization-related methods. Some of it's properties are bond to the UI to show file details and provide
        /// option to open the file location in explorer.
        /// </remarks>
        public ObservableCollection<FileModel> Files { get; } = [];

        private bool _isLocked;
        /// <summary>
        /// Indicates whether the folder is currently locked by the server to prevent modifications.
        /// </summary>
        public bool IsLocked
        {
            get => _isLocked;
            private set
            {
                if (_isLocked != value)
                {
                    _isLocked = value;
                    OnPropertyUpdated(nameof(IsLocked));
                }
            }
        }

        private DateTime? _ownedByDate;
        /// <summary>
        /// The date when the folder was locked by the server.
        /// </summary>
        public DateTime? OwnedByDate
        {
            get => _ownedByDate;
            private set
            {
                if (_ownedByDate != value)
                {
                    _ownedByDate = value;
                    OnPropertyUpdated(nameof(OwnedByDate));
                }
            }
        }

        private string _lockedByFullName;
        /// <summary>
        /// Gets the full name of the user who has locked the folder.
        /// </summary>
        public string LockedByFullName
        {
            get => _lockedByFullName;
            private set
            {
                if (_lockedByFullName != value)
                {
                    _lockedByFullName = value;
                    OnPropertyUpdated(nameof(LockedByFullName));
                }
            }
        }

        private DateTime? _lastSynchronizedOn;
        /// <summary>
        /// The date when the folder was last synchronized.
        /// </summary>
        public DateTime? LastSynchronizedOn
        {
            get => _lastSynchronizedOn;
            private set
            {
                if (_lastSynchronizedOn != value)
                {
                    _lastSynchronizedOn = value;
                    OnPropertyUpdated(nameof(LastSynchronizedOn));
                }
            }
        }

        private Guid? _lastModifiedBy;
        /// <summary>
        /// The user who last modified the folder.
        /// </summary>
        public Guid? LastModifiedBy
        {
            get => _lastModifiedBy;
            private set
            {
                if (_lastModifiedBy != value)
                {
                    _lastModifiedBy = value;
                    OnPropertyUpdated(nameof(LastModifiedBy));
                }
            }
        }

        private DateTime? _lastModifiedOn;
        /// <summary>
        /// The date when the folder was last modified.
        /// </summary>
        public DateTime? LastModifiedOn
        {
            get => _lastModifiedOn;
            private set
            {
                if (_lastModifiedOn != value)
                {
                    _lastModifiedOn = value;
                    OnPropertyUpdated(nameof(LastModifiedOn));
                }
            }
        }

        /// <summary>
        /// Notifies all subscribed listeners that a folder property has been updated
        /// </summary>
        /// <param name="name">The name of the property that was updated</param>
        private void OnPropertyUpdated(string name)
        {
            // Notify listeners but don't let listener failures propagate
            foreach (var listener in _listeners.ToList())
            {
                try
                {
                    // The listener call is not awaited, so an exception raised after its first
                    // await is not caught here; only a synchronous throw reaches the catch.
                    listener.OnJobFolderSyncPropertyUpdatedAsync(name);
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, $"Failed to notify listener of property update for {name}");
                    _dialogService.ShowErrorDialogAsync(ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JobFolderSyncService"/> class.
        /// </summary>
        /// <param name="notificationService">Service for displaying notifications to the user</param>
        /// <param name="jobDataService">Service that manages job metadata and file handling</param>
        /// <param name="httpService">Service that provides HTTP client functionality for API communication</param>
        /// <param name="logger">Logger instance for logging synchronization activities and errors</param>
        /// <param name="onlineFolderSelectionService">Service used to ensure we have a folder selection, when running in online mode.</param>
        /// <exception cref="ArgumentNullException">Thrown when any of the required parameters is null</exception>
        public JobFolderSyncService(
            INotificationService notificationService,
            IJobDataService jobDataService,
            IHttpService httpService,
            IFileSyncWhitelistService fileSyncWhitelistService,
            ILogger<JobFolderSyncService> logger,
            OnlineFolderSelectionViewModel onlineFolderSelectionService,
            Prism.Dialogs.IDialogService dialogService,
            IMapper mapper)
        {
            _notificationService = notificationService ?? throw new ArgumentNullException(nameof(notificationService));
            _jobDataService = jobDataService ?? throw new ArgumentNullException(nameof(jobDataService));
            _httpService = httpService ?? throw new ArgumentNullException(nameof(httpService));
            _fileSyncWhitelistService = fileSyncWhitelistService ?? throw new ArgumentNullException(nameof(fileSyncWhitelistService));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));

            _onlineFolderSelectionService = onlineFolderSelectionService ?? throw new ArgumentNullException(nameof(onlineFolderSelectionService));
            _dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));

            // Subscribing here makes open and close events of jobs drive the sync. Dispose removes
            // the subscription.
            _jobDataService.Subscribe(this);
        }

        /// <summary>
        /// Adds a subscriber to the folder synchronization updates
        /// </summary>
        /// <param name="listener">The object that will receive folder update notifications</param>
        public void Subscribe(IJobFolderSyncListener listener)
        {
            if (listener == null) throw new ArgumentNullException(nameof(listener));

            try
            {
                if (!_listeners.Contains(listener))
                {
                    _listeners.Add(listener);
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Failed to subscribe the listener for Folder Sync updates");
                _dialogService.ShowErrorDialogAsync(ex.Message, ex);
            }
        }

        /// <summary>
        /// Removes a subscriber from the folder synchronization updates
        /// </summary>
        /// <param name="listener">The object to be removed from subscribers</param>
        public void UnSubscribe(IJobFolderSyncListener listener)
        {
            if (listener == null) throw new ArgumentNullException(nameof(listener));

            try
            {
                if (_listeners.Contains(listener))
                {
                    _listeners.Remove(listener);
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Failed to unsubscribe the listener for Folder Sync updates");
                _dialogService.ShowErrorDialogAsync(ex.Message, ex);
            }
        }

        /// <summary>
        /// Notifies all subscribers that a folder sync has completed
        /// </summary>
        public void NotifySyncCompleted()
        {
            // This loop goes over a copy of the list, so a listener may change subscriptions
            // during the callback.
            foreach (var subscriber in _listeners.ToList())
            {
                try
                {
                    subscriber.OnSyncCompletedAsync();
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, "Failed to notify listener of Folder Sync completion");
                    _dialogService.ShowErrorDialogAsync(ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// Handles job data changed events and performs folder synchronization when a new job is opened
        /// </summary>
        /// <param name="e">Event arguments containing job data change information</param>
        public async Task OnJobDataChangedAsync(JobDataChangedEventArgs e)
        {
            // Opening a job clears the list before syncing so entries from the previous job do not
            // get matched against the new folder.
            if (e.ChangeType == JobDataChangeType.JobOpened)
            {
                // Clear the files collection
                Files.Clear();

                // Sync the folder
                await PerformSyncAsync();
            }

            if (e.ChangeType == JobDataChangeType.JobClosed)
            {
                // Clear the files collection
                Files.Clear();
            }
        }

        #region Folder Synchronization Functions
        /// <summary>
        /// Retrieves folder information from the server for online synchronization
        /// </summary>
        /// <param name="folderId">The unique identifier of the folder to retrieve</param>
        /// <returns>Returns a FolderDto containing the folder metadata and file list from the server</returns>
        public async Task<FolderDto?> GetServerFolderAsync(string folderId)
        {
            if (string.IsNullOrEmpty(folderId))
                throw new ArgumentNullException(nameof(folderId));

            // The server's file list is narrowed to whitelisted names, so files outside the
            // whitelist are treated as absent on both sides.
            var serverFolder = await _httpService.GetAsync<FolderDto>("folder/{id}".Replace("{id}", folderId));

            if (serverFolder == null)
            {
                _logger.LogError($"Failed to load folder from cloud service.");
                // A missing folder is reported as NullReferenceException, not as a null return,
                // despite the nullable return type.
                throw new NullReferenceException($"Failed to load folder from cloud service.");
            }

            // filter out non-whitelisted files (sync whitelist doesn't just apply to local files)
            var whitelistedFiles = serverFolder.Files.Where(f => _fileSyncWhitelistService.IsFileWhitelisted(f.Name));

            // replace the file list with only whitelisted files
            serverFolder = serverFolder with { Files = [.. whitelistedFiles] };

            return serverFolder;
        }

        /// <summary>
        /// Performs folder synchronization between the local file system and the server.
        /// This method retrieves the latest metadata from the server, decides which files need to be uploaded or downloaded,
        /// and synchronizes the local file collection with the server's state.
        /// </summary>
        public async Task PerformSyncAsync(bool useHiddenFolder = false)
        {
            // refresh local file list
            await RefreshFilesAsync(useHiddenFolder);

            // sync folder
            await PerformFolderSyncAsync();

            NotifySyncCompleted();
            UpdateReadOnlyStatusOnUI();
        }

        /// <summary>
        /// Performs the core folder synchronization logic between local and server states.
        /// Retrieves server folder data, determines which files need upload or download,
        /// executes the synchronization operations, and updates the local file collection.
        /// </summary>
        private async Task PerformFolderSyncAsync()
        {
            if (_jobDataService.Data == null)
                return;

            if (_jobDataService.JobLogicalId == null)
            {
                _logger.LogWarning("JobLogicalId is null, cannot perform folder sync");
                return;
            }

            // If FolderId is not set, try to get it from online folder selection
            if (string.IsNullOrEmpty(_jobDataService.Data.FolderId))
            {
                // A folder picked in online folder selection fills in a missing FolderId, and it
                // is stored back on the job data so later calls see it.
                if (_onlineFolderSelectionService?.SelectedFolder?.Id != null)
                {
                    _jobDataService.Data.FolderId = _onlineFolderSelectionService.SelectedFolder.Id.ToString();
                }
            }

            if (string.IsNullOrEmpty(_jobDataService.Data.FolderId))
            {
                _logger.LogWarning("FolderId is null, cannot perform folder sync. This may indicate the job was not opened via online folder selection or the folder does not exist on the server.");
                return;
            }

            // FolderId must hold a valid Guid here; any other non-null text makes Guid.Parse
            // throw.
            var folderId = Guid.Parse(_jobDataService.Data.FolderId);

            // get server folder and files
            var s_folder = await GetServerFolderAsync(folderId.ToString());

            // save local folder state
            var serverFolder = s_folder!;

            // check ownership and ability to sync
            if (!await EnsureFolderOwnershipAsync(serverFolder))
            {
                await _dialogService.ShowErrorDialogAsync("Unable to lock folder, please contact support.");
                return;
            }

            // create sorted dictionaries for synchronization comparison
            var serverFilesByName = serverFolder.Files.ToDictionary(x => x.Name, StringComparer.OrdinalIgnoreCase);
            // Both dictionaries use case-insensitive keys, so "Part.DWG" and "part.dwg" count as
            // the same file. Two local or server entries differing only by case make ToDictionary
            // throw.
            var localFilesByName = Files.Where(x => _fileSyncWhitelistService.IsFileWhitelisted(x.Name))
                                        .ToDictionary(x => x.Name, StringComparer.OrdinalIgnoreCase);

            // batch metadata update for server files
            foreach (var serverFile in serverFilesByName.Values)
            {
                // Server metadata is copied only onto local entries that have no ServerMd5 yet. An
                // entry that already carries one keeps it, so DecideSyncActions can still see that
                // the server hash moved since the last sync.
                if (localFilesByName.TryGetValue(serverFile.Name, out var local) && string.IsNullOrEmpty(local.ServerMd5))
                {
                    _mapper.Map(serverFile, local);
                }
            }

            // batch refresh local metadata
            foreach (var localFile in localFilesByName.Values)
            {
                // Local hashes and change times are refreshed after the server mapping, so the
                // comparison below uses the current disk state and not values the mapping may have
                // set.
                localFile.RefreshLocalFileMetadata();
            }

            // prepare sync lists
            var toUpload = new List<FileModel>();
            var toDownload = new List<FileDto>();

            // compare and decide sync actions
            DecideSyncActions(serverFilesByName, localFilesByName, toUpload, toDownload);

            // execute batch operations
            await DownloadAllAsync(toDownload);
            await UploadAllAsync(toUpload);

            // get updated folder file list
            FolderDto updatedFolder = (await GetServerFolderAsync(_jobDataService.Data.FolderId))!;

            // update UI on main thread (collection already populated by downloads)
            ReplaceFilesCollection(updatedFolder.Files);
            // These values come from updatedFolder, read after the transfers, so they include
            // changes made by this sync's uploads.
            LastModifiedOn = updatedFolder.LastModifiedOn;
            LastModifiedBy = updatedFolder.LastModifiedBy;

            // update job urls
            if (serverFolder.AssemblyUrl != null)
            {
                await _jobDataService.SetAsmUrlAsync(serverFolder.AssemblyUrl);
            }
            if (serverFolder.BomUrl != null)
            {
                await _jobDataService.SetBomUrlAsync(serverFolder.BomUrl);
            }
            if (serverFolder.JobSheetQuoteUrl != null)
            {
                await _jobDataService.SetPoUrlAsync(serverFolder.JobSheetQuoteUrl);
            }

            // successful sync
            LastSynchronizedOn = DateTime.UtcNow;
            await _notificationService.ShowMessageAsync("Folder synchronization completed.");
            _logger.LogInformation("Synchronisation completed successfully.");
        }

        /// <summary>
        /// Determines synchronization actions for each file based on MD5 comparison and modification times.
        /// </summary>
        /// <param name="serverFilesByName">Server files dictionary</param>
        /// <param name="localFilesByName">Local files dictionary</param>
        /// <param name="toUpload">List to populate with files that need uploading</param>
        /// <param name="toDownload">List to populate with files that need downloading</param>
        internal void DecideSyncActions(Dictionary<string, FileDto> serverFilesByName,
                                      Dictionary<string, FileModel> localFilesByName,
                                      List<FileModel> toUpload,
                                      List<FileDto> toDownload)
        {
            // A server file missing locally is downloaded; a server file whose hash matches both
            // ServerMd5 and LocalMd5 gets no action. When the hashes differ, only a strictly newer
            // local change time uploads; equal times, for example 10:00 local and 10:00 server,
            // download.
            foreach (var serverFile in serverFilesByName.Values)
            {
                if (!localFilesByName.TryGetValue(serverFile.Name, out var localFile))
                {
                    toDownload.Add(serverFile);
                }
                else if (localFile.ServerMd5 != serverFile.Md5)
                {
                    // the server file has changed so upload or download accordingly
                    if (localFile.LocalModifiedOn > serverFile.ModifiedOn)
                    {
                        toUpload.Add(localFile);
                    }
                    else
                    {
                        toDownload.Add(serverFile);
                    }
                }
                else if (localFile.LocalMd5 != serverFile.Md5)
                {
                    // local file has changed so upload or download accordingly
                    if (localFile.LocalModifiedOn > serverFile.ModifiedOn)
                    {
                        toUpload.Add(localFile);
                    }
                    else
                    {
                        toDownload.Add(serverFile);
                    }
                }
            }

            // check for local files not on server (for upload)
            foreach (var localFile in localFilesByName.Values)
            {
                if (!serverFilesByName.ContainsKey(localFile.Name))
                {
                    toUpload.Add(localFile);
                }
            }
        }

        /// <summary>
        /// Downloads all files from the server and updates local file timestamps to match server modification times.
        /// </summary>
        /// <param name="toDownload">List of server files that need to be downloaded</param>
        private async Task DownloadAllAsync(List<FileDto> toDownload)
        {
            // Nothing is downloaded when the job has no folder path.
            if (toDownload.Count == 0 || _jobDataService.FolderPath == null)
                return;

            var downloadFilesDto = new DownloadFilesDto
            {
                FileIds = toDownload.Select(f => f.Id).ToList()
            };

            await _httpService.DownloadFilesBatchAsync(downloadFilesDto, _jobDataService.FolderPath);

            // update local file timestamps to match server modification times
            foreach (var file in toDownload)
            {
                string localFilePath = Path.Combine(_jobDataService.FolderPath, file.Name);
                if (File.Exists(localFilePath))
                {
                    // Each downloaded file's write time is set to the server's ModifiedOn. Without
                    // this, the next sync would see a newer local time and upload the file
                    // straight back. Files absent after the batch are skipped.
                    File.SetLastWriteTimeUtc(localFilePath, file.ModifiedOn);
                }
            }
        }

        /// <summary>
        /// Uploads all files to the server. This method is now blocking until all uploads complete.
        /// </summary>
        /// <param name="toUpload">List of local files that need to be uploaded</param>
        /// <param name="ct">Cancellation token</param>
        /// <exception cref="UploadServiceUnavailableException">Thrown when the upload service is unavailable</exception>
        /// <exception cref="UploadPartialFailureException">Thrown when some files fail to upload</exception>
        private async Task UploadAllAsync(IReadOnlyList<FileModel> toUpload, CancellationToken ct = default)
        {
            if (toUpload.Count == 0 || _jobDataService.Data == null) return;

            // Every uploaded file is placed in the job's current folder.
            var folderId = Guid.Parse(_jobDataService.Data.FolderId);

            var uploadData = toUpload.Select(x =>
                                new BulkUploadFileDto(
                                    x.Id,
                                    x.Path,
                                    folderId));

            // Blocking call: wait for all uploads to complete
            UploadFileResultDto? result;
            try
            {
                // Any transport failure is logged and rethrown as
                // UploadServiceUnavailableException, and the original exception is not passed on
                // to callers.
                result = await _httpService
                    .UploadFilesAsync<UploadFileResultDto>(uploadData, "files/content");
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Upload request to server failed.");
                throw new UploadServiceUnavailableException();
            }

            // If any uploads failed, aggregate and surface the errors
            if (result == null || result.Files.Count == 0)
            {
                throw new UploadServiceUnavailableException();
            }

            // Files marked Failed are collected and raised together, so one failure fails the
            // whole sync after the other files have already been uploaded.
            var failures = result.Files.Where(f => f.Status == UploadFileDto.UploadFileStatus.Failed).ToArray();
            if (failures.Any())
            {
                _logger.LogError("Upload completed with failures:\r\n{FilesAndErrors}", string.Join("\r\n", failures.Select(f => $"{f.Name}: {f.ErrorMessage}")));
                throw new UploadPartialFailureException(failures);
            }
        }
        #endregion

        #region Folder Lock / Unlock Functions
        /// <summary>
        /// Existing entries are matched by name, ignoring case, and updated from server metadata.
        /// New entries are added only when the file is actually on disk; otherwise a warning is
        /// raised and the entry is skipped.
        /// </summary>
        private void ReplaceFilesCollection(FileDto[] serverFiles)
        {
            // Replace the Files collection with actual local file information

            foreach (var serverFile in serverFiles)
            {
                string localFilePath = Path.Combine(_jobDataService.FolderPath, serverFile.Name);

                var existingFile = Files.FirstOrDefault(x => x.Name.Equals(serverFile.Name, StringComparison.OrdinalIgnoreCase));
                if (existingFile == null)
                {
                    // if there is nothing to map to, then it doesn't exist locally
                    if (!File.Exists(localFilePath))
                    {
                        // file could not be downloaded
                        _logger.LogWarning("File does not exist after download attempt: {FilePath}", localFilePath);
                        // The warning call is not awaited, so the loop continues while it is
                        // shown.
                        _notificationService.ShowWarningAsync($"File '{serverFile.Name}' could not be downloaded from the server.");
                        continue;
                    }

                    // Map server file to FileModel and update with local file information
                    var fileModel = _mapper.Map<FileModel>(serverFile);
                    fileModel.Path = localFilePath;
                    fileModel.RefreshLocalFileMetadata();

                    // Add to collection
                    Files.Add(fileModel);
                }
                else
                {
                    // Update existing file with server metadata
                    _mapper.Map(serverFile, existingFile);

                    // Restore local path (in case it was overwritten by mapping)
                    if (string.IsNullOrEmpty(existingFile.Path))
                    {
                        existingFile.Path = localFilePath;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the folder is free and this user locks it, or when this user already
        /// owns it; returns false when another user owns it or the lock request fails.
        /// </summary>
        private async Task<bool> EnsureFolderOwnershipAsync(FolderDto serverFolder)
        {
            if (serverFolder.OwnedBy == null)
            {
                // attempt to lock the folder
                if (await LockFolderAsync())
                {
                    await _notificationService.ShowMessageAsync($"Folder owned by {AuthService.Instance.Session.UserName}.");
                    _logger.LogInformation($"Folder is now owned {OwnedByDate} by {AuthService.Instance.Session.UserName}.");
                    return true;
                }
                else
                {
                    await _notificationService.ShowMessageAsync("Cannot sync. Unable to lock folder.");
                    _logger.LogError("Cannot sync. Unable to lock folder.");
                    return false;
                }
            }
            else if (serverFolder.OwnedBy == AuthService.Instance.Session.UserLogicalId)
            {
                // The current time is shown as the owned date, because the time the server
                // recorded for the existing lock is not read here.
                OwnedByDate = DateTime.UtcNow.ToLocalTime();
                LockedByFullName = $"{OwnedByDate} by {AuthService.Instance.Session.UserName}";
                IsLocked = true;
                return true;
            }
            else
            {
                _logger.LogError("Cannot sync. Folder is locked by another user.");
                return false;
            }
        }

        private void UpdateReadOnlyStatusOnUI()
        {
            foreach (var file in Files)
            {
                // Read-only state is read from disk after every sync, so the screen shows what the
                // file system reports at that point.
                file.IsReadOnly = FileHelper.GetFileReadOnlyAttributeValue(file.Path);
            }
        }

        /// <summary>
        /// Locks the folder by setting OwnedBy to current user.
        /// </summary>
        /// <returns>A task representing the asynchronous operation. Returns true if lock was successful, false otherwise.</returns>
        private async Task<bool> LockFolderAsync()
        {
            if (AuthService.Instance.Session == null)
            {
                return false;
            }
            var success = await LockFolderActionAsync(true);
            if (success)
            {
                // OwnedByDate is stored in local time here, as when the folder was already owned.
                OwnedByDate = DateTime.UtcNow.ToLocalTime();
                IsLocked = true;
                LockedByFullName = $"{DateTime.UtcNow.ToLocalTime()} by {AuthService.Instance.Session.UserName}";
            }
            return success;
        }

        /// <summary>
        /// Unlocks the folder by clearing OwnedBy.
        /// </summary>
        /// <returns>A task representing the asynchronous operation. Returns true if unlock was successful, false otherwise.</returns>
        public async Task<bool> UnlockFolderAsync()
        {
            if (AuthService.Instance.Session == null)
            {
                return false;
            }
            var success = await LockFolderActionAsync(false);
            if (success)
            {
                // Lock state is cleared only when the server confirms the unlock; after a failed
                // request the folder still shows as locked.
                OwnedByDate = null;
                IsLocked = false;
                LockedByFullName = string.Empty;
            }
            return success;
        }

        /// <summary>
        /// Handles folder ownership operations (locking or unlocking) by sending a PATCH request to the server.
        /// </summary>
        /// <param name="lockFolder">True to lock the folder, false to unlock</param>
        /// <returns>True if the operation was successful, false if it failed</returns>
        private async Task<bool> LockFolderActionAsync(bool lockFolder)
        {
            // Prepare the FolderOwnedByDto to either set or clear the owner
            var folderOwnedByDto = new FolderOwnedByDto(lockFolder ? AuthService.Instance.Session.UserLogicalId : (Guid?)null);

            var endpointRoute = "folder/{id}/ownedby".Replace("{id}", _jobDataService.Data.FolderId);

            // Send the PATCH request to update folder ownership on the server
            var result = await _httpService.PatchAsync<FolderDto>(endpointRoute, folderOwnedByDto).ConfigureAwait(true);
            if (result == null)
                return false;

            if (lockFolder)
                _logger.LogInformation("Folder locked successfully.");
            else
                _logger.LogInformation("Folder unlocked successfully.");

            return true;
        }
        #endregion

        #region Sync File Functions
        /// <summary>
        /// Synchronizes a single file model with the server using HTTP PATCH request.
        /// </summary>
        /// <param name="fileModel">The file model to synchronize, containing all file information that needs to be updated on the server</param>
        /// <returns>A FileDto containing the updated file information from the server after the file patch operation</returns>
        public async Task<FileDto> SyncFile(FileModel fileModel)
        {
            // send the patch request
            var dto = fileModel.ToPatchDto();
            var endpointRoute = "file/{id}".Replace("{id}", fileModel.Id.ToString());

            return await _httpService.PatchAsync<FileDto>(endpointRoute, dto);
        }
        #endregion

        #region File Functions
        /// <summary>
        /// Refreshes the local file model collection by scanning the job folder for files and updating the Files collection.
        /// This update does not alter the status of item and is used when working locally - Not online.
        /// </summary>
        public async Task RefreshFilesAsync(bool useHiddenFolder)
        {
            string? actualFolderPath = _jobDataService.FolderPath;

            // if using hidden sync file, update actualFolderPath
            if (useHiddenFolder)
            {
                // Hidden-folder mode looks in a fixed root, using the job folder's own name as the
                // subfolder. Existing entries are moved to that folder by file name before the
                // scan, so the duplicate check below matches them.
                actualFolderPath = Path.Combine(@"C:\MBS\.solrifen", Path.GetFileName(actualFolderPath)); // forward sync folder is hardcoded to this location

                // update existing file paths to use hidden folder
                foreach (var file in Files)
                {
                    if (!String.IsNullOrWhiteSpace(file.Path))
                        file.Path = Path.Combine(actualFolderPath, Path.GetFileName(file.Path));
                }
            }

            // A missing folder leaves the list unchanged and is not reported.
            if (!Directory.Exists(actualFolderPath))
                return;

            // Offload file system scanning to background thread
            var whitelistedFiles = await Task.Run(() => GetWhitelistedFiles(actualFolderPath));

            // Add new files on the UI thread (FileModel creation and collection modification must be on UI thread)
            foreach (var filePath in whitelistedFiles)
            {
                // Files already listed, compared by path ignoring case, are not added twice. An
                // entry with a null Path makes this check throw.
                var exists = Files.Any(x => x.Path.Equals(filePath, StringComparison.OrdinalIgnoreCase));

                if (!exists)
                {
                    var fileModel = FileModel.CreateFileModel(filePath);
                    Files.Add(fileModel);
                }
            }
        }


        private List<string> GetWhitelistedFiles(string? directoryPath)
        {
            return Directory.EnumerateFiles(directoryPath).Where(f => _fileSyncWhitelistService.IsFileWhitelisted(Path.GetFileName(f))).ToList();
        }

        #endregion File Functions

        #region IDisposable Implementation
        public void Dispose()
        {
            _jobDataService?.UnSubscribe(this);
        }
        #endregion
    }
}
