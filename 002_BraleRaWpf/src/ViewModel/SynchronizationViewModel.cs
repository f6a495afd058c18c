/*
 * Drives a folder-synchronisation screen for a job. It shows the job's files through a filtered
 * CollectionViewSource and provides commands that sync the folder with a cloud service over HTTP
 * and change each file's workflow status there. A sync checks for login, refreshes the local file
 * list, and then takes one of two paths. If FolderId is set, it reconciles with the existing cloud
 * folder. Otherwise it creates the folder and uploads every whitelisted file. Reconciliation
 * compares three MD5 hashes per file (local, recorded at last sync, and cloud) to choose between
 * download, metadata update and create, and gathers changed content into one batch upload. The
 * per-file commands PUT cloned DTOs only once a sync has set LastSyncTime, and folder locking runs
 * through the IsLocked setter, which waits for the server before storing the new state.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Data;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using BraleRa.Wpf.Infrastructure.Base;
using BraleRa.Wpf.Model;
using BraleRa.Wpf.Model.API;
using BraleRa.Wpf.Properties;
using BraleRa.Wpf.Services;
using SyviTo;
using Microsoft.Xaml.Behaviors.Core;
using Serilog;
using File = BraleRa.Wpf.Model.File;
using Path = System.IO.Path;

#endregion

namespace BraleRa.Wpf.ViewModel;

public class SynchronizationViewModel : BaseViewModel
{
    /// <summary>
    /// Holds the filter handler currently attached to FilesViewSource.Filter, so that ApplyFilter
    /// can detach it and only one handler is attached at a time.
    /// </summary>
    private FilterEventHandler? _currentFilter;
    private bool _isLocked;
    public string? _lastSyncTime;
    private string _lockedByFullName = string.Empty;
    /// <summary>
    /// The starting text matches the ShowSynced filter that the constructor applies.
    /// </summary>
    private string _fileFilterText = "SHOW SYNCED";

    /// <summary>
    /// Subscribes to JobData changes so that a replaced Files collection gets re-bound to the view
    /// source.
    /// </summary>
    public SynchronizationViewModel(JobDataViewModel jobData)
    {
        JobData = jobData;
        JobData.PropertyChanged += OnJobDataPropertyChanged;
        // Each filter command passes its command parameter as the label that ends up in
        // FileFilterText.
        SetShowAllFilterCommand = new ActionCommand(
            p => ApplyFilter(ShowAll, p));
        SetShowSyncedFilterCommand = new ActionCommand(
            p => ApplyFilter(ShowSynced, p));
        SetShowDrawingsFilterCommand = new ActionCommand(
            p => ApplyFilter(ShowDrawings, p));
        SyncFolderCommand = new ActionCommand(SyncFolder);
        ApplyLibraryCommand = new ActionCommand(ApplyLibrary);
        CheckOutCommand = new ActionCommand(CheckOut);
        CheckInCommand = new ActionCommand(CheckIn);
        IssueToCommand = new ActionCommand(Issue);
        ApproveCommand = new RelayCommand(Approve);
        RejectCommand = new RelayCommand(Reject);
        // Must be created before ApplyFilter runs on the next line, because ApplyFilter attaches
        // its handler to this view source.
        FilesViewSource = new CollectionViewSource { Source = JobData.Files };
        ApplyFilter(ShowSynced, _fileFilterText);
    }

    public JobDataViewModel JobData { get; }

    public CollectionViewSource FilesViewSource { get; }

    /// <summary>
    /// Computed from Files on every read and false when Files is null. The setter ignores the value
    /// and only raises the change notification, so assigning anything makes bindings re-read the
    /// current selection.
    /// </summary>
    public bool IsAnyItemChecked
    {
        get => JobData.Files?.Any(item => item.IsSelected) ?? false;
        set => OnPropertyChanged(nameof(IsAnyItemChecked));
    }

    public string? LastSyncTime
    {
        get => _lastSyncTime;
        set
        {
            _lastSyncTime = value;
            OnPropertyChanged(nameof(LastSyncTime));
        }
    }

    public string FileFilterText
    {
        get => _fileFilterText;
        private set => SetProperty(ref _fileFilterText, value, nameof(FileFilterText));
    }

    /// <summary>
    /// Reacts only to a replacement of Files. The view source is pointed at the new collection and
    /// refreshed on the UI thread, and the filter handler stays on the CollectionViewSource, so it
    /// also applies to the new view.
    /// </summary>
    private void OnJobDataPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(JobDataViewModel.Files))
        {
            ThreadingUiService.Run(() =>
            {
                FilesViewSource.Source = JobData.Files;
                FilesViewSource.View.Refresh();
            });
            OnPropertyChanged(nameof(FilesViewSource));
        }
    }

    #region Commands

    public ICommand SetShowAllFilterCommand { get; }
    public ICommand SetShowSyncedFilterCommand { get; }
    public ICommand SetShowDrawingsFilterCommand { get; }

    private void ShowAll(object sender, FilterEventArgs e) => e.Accepted = true;

    /// <summary>
    /// Uses the same whitelist that the sync methods use to choose files, so this view lists the
    /// files that a sync works on.
    /// </summary>
    private void ShowSynced(object sender, FilterEventArgs e)
    {
        e.Accepted = e.Item is File file && FileSyncWhitelist.IsFileWhitelisted(file.Name);
    }

    /// <summary>
    /// The suffix check ignores case, so "Plan.DWG" is accepted. Items that are not File are
    /// rejected.
    /// </summary>
    private void ShowDrawings(object sender, FilterEventArgs e)
    {
        e.Accepted = e.Item is File file &&
                     (file.Name.EndsWith(".dxf", StringComparison.InvariantCultureIgnoreCase) ||
                      file.Name.EndsWith(".dwg", StringComparison.InvariantCultureIgnoreCase));
    }

    /// <summary>
    /// The old handler is detached before the new one is attached. The label is the parameter's
    /// string, or empty when the parameter is null.
    /// </summary>
    private void ApplyFilter(FilterEventHandler filter, object? o)
    {
        if (_currentFilter != null)
            FilesViewSource.Filter -= _currentFilter;

        _currentFilter = filter;
        FilesViewSource.Filter += _currentFilter;
        FileFilterText = o?.ToString() ?? string.Empty;
    }

    public ICommand SyncFolderCommand { get; }

    /// <summary>
    /// Command target. PerformSync only runs through ContinueIfLoggedIn, and PerformSync catches
    /// and reports its own exceptions.
    /// </summary>
    private async void SyncFolder()
    {
        await AuthService.ContinueIfLoggedIn(PerformSync);
    }

    /// <summary>
    /// The spinner covers the whole operation and is released in finally even after an exception.
    /// RefreshFiles runs first so that both branches see the current local files.
    /// </summary>
    private async Task PerformSync()
    {
        try
        {
            SpinnerService.Engage();

            await JobData.RefreshFiles();

            // An empty or whitespace FolderId means the folder does not exist in the cloud yet, so
            // it is created and uploaded instead of reconciled.
            if (!string.IsNullOrWhiteSpace(JobData.FolderId))
                await PerformFolderSync();
            else
                await PerformFolderUpload();
        }
        catch (Exception ex)
        {
            NotificationService.ShowError(ex.Message);
            Log.Error(ex.Message);
        }
        finally
        {
            SpinnerService.Release();
        }
    }

    private async Task PerformFolderSync()
    {
        var folder = await HttpService.Get<FolderDto>($"folder/{JobData.FolderId}");
        if (folder == null)
        {
            NotificationService.ShowMessage("Failed to load folder from cloud service.");
            Log.Error("Failed to load folder from cloud service.");
            return;
        }

        // The lock state is written to the field through SetProperty and not through the IsLocked
        // setter, because that setter would send a lock or unlock request to the server.
        string? lockedFullName = null;
        if (folder.LockedBy is not null)
        {
            lockedFullName = AuthService.Instance.Employees?
                .FirstOrDefault(x => x.LogicalId == folder.LockedBy)?.FullName;
            SetProperty(ref _isLocked, true, nameof(IsLocked));
            LockedByFullName = $"Locked by {lockedFullName}";
        }
        else
        {
            SetProperty(ref _isLocked, false, nameof(IsLocked));
            LockedByFullName = string.Empty;
        }

        // Only a lock held by another user stops the sync. The user who holds the lock can still
        // sync.
        if (folder.LockedBy is not null && folder.LockedBy != AuthService.Instance.Session!.UserLogicalId)
        {
            NotificationService.ShowMessage($"Cannot sync. Folder is locked by {lockedFullName ?? "another user"}.");
            Log.Error($"Cannot sync. Folder is locked by {lockedFullName ?? "another user"}.");
            return;
        }

        var fileDtos = folder.Files;
        // Snapshot of the whitelisted local files. Files downloaded below are added to
        // JobData.Files but not to this array, so the later "not in the cloud" pass does not post
        // them again.
        var files = JobData.Files.Where(x => FileSyncWhitelist.IsFileWhitelisted(x.Name)).ToArray();
        foreach (var file in files)
        {
            // Refreshes the local hash and timestamp. PriorCloudMd5 is set from the existing
            // Dto.Md5, which is the cloud hash as recorded locally at the last sync.
            file.LocalMd5 = Util.CalculateMd5OfFile(file.Path);
            file.LocalModifiedOn = new FileInfo(file.Path).LastWriteTimeUtc;

            if (file.Dto is not null)
            {
                file.PriorCloudMd5 = file.Dto.Md5;

                if (file.LocalModifiedOn != null)
                    file.Dto.ModifiedOn = file.LocalModifiedOn.Value;
            }
        }

        var updatedFiles = new Dictionary<Guid, string>();

        // Progress counts cloud entries, and each branch increments it once, including the skipped
        // and continue paths.
        SpinnerService.Instance.MaxProgress = fileDtos.Length;
        for (var i = 0; i < fileDtos.Length; i++)
        {
            var fileDto = fileDtos[i];

            // File does not exist locally.
            var file = files.FirstOrDefault(x => x.Name == fileDto.Name);
            // A cloud file with no local file of the same (case-sensitive) name is downloaded into
            // the folder and added to JobData.Files with its DTO and hash.
            if (file is null)
            {
                var destinationPath = System.IO.Path.Combine(JobData.FolderPath, fileDto.Name);
                // Rejects cloud names that resolve outside the job folder. For example, "..\x.dxf"
                // would land one level above the folder, so it is skipped and logged.
                if (!IsPathInsideFolder(JobData.FolderPath, destinationPath))
                {
                    Log.Error($"Skipped file with invalid name: {fileDto.Name}");
                    SpinnerService.Instance.CurrentProgress++;
                    continue;
                }

                await HttpService.DownloadFile($"file/{fileDto.Id}/content", destinationPath);

                file = File.CreateFileViewModel(destinationPath);
                JobData.Files.Add(file);
                file.PriorCloudMd5 = fileDto.Md5;
                file.Dto = fileDto;
                SpinnerService.Instance.CurrentProgress++;
                continue;
            }

            // The file has been updated in the cloud since we last synchronised.
            if (file.PriorCloudMd5 != fileDto.Md5)
            {
                var destinationPath = Path.Combine(JobData.FolderPath, fileDto.Name);
                if (!IsPathInsideFolder(JobData.FolderPath, destinationPath))
                {
                    Log.Error($"Skipped file with invalid name: {fileDto.Name}");
                    SpinnerService.Instance.CurrentProgress++;
                    continue;
                }

                await HttpService.DownloadFile($"file/{fileDto.Id}/content", destinationPath);

                file.PriorCloudMd5 = fileDto.Md5;
                file.Dto = fileDto;
                SpinnerService.Instance.CurrentProgress++;
                continue;
            }

            // The cloud is unchanged but the local hash differs, so the edit is local. With
            // prior=A, cloud=A and local=B, the DTO is PUT with Md5 B and the path is queued for
            // the batch content upload.
            if (file.LocalMd5 != fileDto.Md5)
            {
                file.PriorCloudMd5 = file.LocalMd5;
                file.Dto!.Md5 = file.LocalMd5;
                var uploadedFileDto = await HttpService.Put<FileDto>($"file/{file.Dto.Id}", file.Dto);
                if (uploadedFileDto != null)
                {
                    JobData.UpdateFileDto(uploadedFileDto);
                    updatedFiles.TryAdd(file.Dto.Id, file.Path);
                }
            }
            else
            {
                // All three hashes agree, so the local DTO is simply replaced by the cloud one.
                file.Dto = fileDto;
            }

            SpinnerService.Instance.CurrentProgress++;
        }

        var allCloudFiles = files.ToList();
        // Second pass over the same snapshot, which posts each local file whose name is absent
        // from the cloud list. It depends on every such file already having a Dto.
        for (int i = 0; i < allCloudFiles.Count; i++)
        {
            var cloudFile = allCloudFiles[i];

            // Local file does not exist in the cloud - add it.
            if (fileDtos.Any(x => x.Name == cloudFile.Name) is false)
            {
                cloudFile.Dto!.FolderId = Guid.Parse(JobData.FolderId);
                cloudFile.Dto.Md5 = cloudFile.LocalMd5;
                cloudFile.Dto.Status = "Synchronized";

                var fileDto = await HttpService.Post<FileDto>("file/create", cloudFile.Dto);
                // On failure the file is marked with status "Error" and no hash, and it is not
                // queued for upload.
                if (fileDto is null)
                {
                    NotificationService.ShowMessage($"Unable to add file: {cloudFile.Name}");
                    Log.Information($"Unable to add file: {cloudFile.Name}");
                    cloudFile.Dto.Md5 = null;
                    cloudFile.Dto.Status = "Error";
                    continue;
                }

                cloudFile.Dto = fileDto;
                cloudFile.PriorCloudMd5 = cloudFile.LocalMd5;
                // TryAdd keys by file id, so a file reached by both passes is uploaded once.
                updatedFiles.TryAdd(cloudFile.Dto.Id, cloudFile.Path);
            }
        }

        // Set before the batch content upload, so the per-file commands in SyncFile are enabled
        // even when some uploads fail.
        LastSyncTime = DateTime.UtcNow.ToString();

        if (updatedFiles.Count > 0)
        {
            var result = await HttpService.UploadFiles(updatedFiles, "files/content");
            if (result is null || result.Files.Count == 0)
            {
                // Builds a comma list of paths. "a, b, " becomes "a, b," after Trim(' ') and then
                // "a, b" after Trim(',').
                var filePaths = string.Empty;
                foreach (var filePath in updatedFiles)
                    filePaths += $"{filePath.Value}, ";
                filePaths = filePaths.Trim(' ').Trim(',');
                Log.Error($"Folder Synchronisation completed with all files failing to upload. failed files : {filePaths}");
                return;
            }

            // Any status other than Ok counts as a partial failure, but only entries whose status
            // is Failed are listed in the log.
            if (result.Files.Any(c => c.Status != UploadFile.UploadFileStatus.Ok))
            {
                var filePaths = string.Empty;
                foreach (var fileName in result.Files.Where(c => c.Status == UploadFile.UploadFileStatus.Failed))
                    filePaths += $"{fileName.Name}, ";
                filePaths = filePaths.Trim(' ').Trim(',');
                NotificationService.ShowMessage("Folder Synchronisation completed with some files failing to upload.");
                Log.Error($"Folder Synchronisation completed with some files failing to upload. failed files : {filePaths}");
                return;
            }
        }

        NotificationService.ShowMessage("Folder Synchronisation completed.");
        Log.Information($"Synchronisation completed successfully.");
    }

    /// <summary>
    /// Resolves the base folder to an absolute path, using the current directory when it is null or
    /// empty, and adds a trailing separator so that "C:\Jobs\A" does not match "C:\Jobs\AB\f". It
    /// then resolves the candidate relative to that base and compares prefixes, ignoring case.
    /// </summary>
    private static bool IsPathInsideFolder(string? folderPath, string path)
    {
        var basePath = Path.GetFullPath(string.IsNullOrEmpty(folderPath) ? "." : folderPath);
        if (!Path.EndsInDirectorySeparator(basePath))
            basePath += Path.DirectorySeparatorChar;
        return Path.GetFullPath(path, basePath).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
    }

    private async Task PerformFolderUpload()
    {
        // Looks up the job id by dealer code and job number. When no id is found, the user is
        // offered the jobs from JobSelectViewModel instead.
        var id = await HttpService.Get<Guid?>($"job-id?dealerCode={JobData.Data?.DealerCode}&number={JobData.Data?.JobNumber}");
        if (id.HasValue)
        {
            await PerformFolderUpload(id);
        }
        else
        {
            var vm = new JobSelectViewModel(JobData.Data?.JobNumber);
            await vm.RetrieveJobs();
            // A null job list ends the upload with no message, while an empty list is reported as
            // an error.
            if (vm.AvailableJobs is null)
                return;

            if (vm.AvailableJobs.Any() is false)
            {
                NotificationService.ShowError($"Job with number {JobData.Data?.JobNumber} not found. There are no alternative jobs available to link to folder.");
                Log.Error($"Job with number {JobData.Data?.JobNumber} not found. There are no alternative jobs available to link to folder.");
                return;
            }

            DialogService.ShowDialog(
                    vm,
                    title: $"Alternative Job Selection",
                    resultCallback: async result =>
                    {
                        // Only "OK" links the folder. The chosen job's number is stored on JobData
                        // before the upload starts with that job's id.
                        if (result == "OK")
                        {
                            JobData.JobNumber = vm.SelectedJob.JobNumber;
                            await PerformFolderUpload(vm.SelectedJob.Id);
                        }
                        else
                        {
                            NotificationService.ShowMessage("Folder synchronization aborted.");
                            Log.Information($"Job with number {JobData.Data?.JobNumber} not found. There are no alternative jobs available to link to folder.");
                        }
                    }
                    );

        }
    }

    private async Task PerformFolderUpload(Guid? jobLogicalId)
    {
        // The folder name is the last segment of the local folder path, and the company comes from
        // the current session.
        var folder = new FolderDto
        {
            JobId = jobLogicalId,
            CompanyId = AuthService.Instance.Session.DealerLogicalId,
            Name = Path.GetFileName(JobData.FolderPath)
        };

        var files = JobData.Files.Where(x => FileSyncWhitelist.IsFileWhitelisted(x.Name)).ToArray();
        // With no whitelisted files, the upload counts as done and sets LastSyncTime without
        // creating a cloud folder.
        if (files == null || files.Length == 0)
        {
            LastSyncTime = DateTime.UtcNow.ToString();
            NotificationService.ShowMessage("Folder upload completed.");
            Log.Information($"Folder upload completed.");
            return;
        }

        // Only files that already have a DTO are posted. The response gives the folder id, which
        // is stored in FolderId so the next sync takes the reconcile path.
        folder.Files = files.Where(x => x.Dto != null).Select(x => x.Dto!).ToArray();
        folder = await HttpService.Post<FolderDto>("folder", folder);
        if (folder is not null)
        {
            JobData.FolderId = folder.Id.ToString();
            SpinnerService.Instance.MaxProgress = files.Length;
            foreach (var file in files)
            {
                // First needs the response to contain every whitelisted file's name. A missing
                // name throws, and PerformSync catches and shows the exception.
                file.Dto = folder.Files.First(x => x.Name == file.Name);
                if (file.Dto.Status == "Unknown")
                    file.Dto.Status = "Synchronized";
                // The hash is taken just before the content upload, and the metadata PUT follows,
                // so the stored hash belongs to the content that was sent.
                file.Dto.Md5 = Util.CalculateMd5OfFile(file.Path);

                // Upload the content of the file.
                await HttpService.UploadFile(file.Path, $"file/{file.Dto.Id}/content");

                // Update the state of the file.
                var fileResult = await HttpService.Put<FileDto>($"file/{file.Dto.Id}", file.Dto);
                if (fileResult != null)
                    JobData.UpdateFileDto(fileResult);

                SpinnerService.Instance.CurrentProgress++;
            }
        }
        else
        {
            NotificationService.ShowError("Folder upload failed.");
            Log.Error($"Folder upload failed.");
            return;
        }

        LastSyncTime = DateTime.UtcNow.ToString();
        NotificationService.ShowMessage("Folder upload completed.");
        Log.Information($"Folder upload completed.");
    }

    public ICommand ApplyLibraryCommand { get; }

    /// <summary>
    /// Refreshes the file list and then only reports that the operation is unsupported.
    /// </summary>
    private async void ApplyLibrary()
    {
        await JobData.RefreshFiles();
        NotificationService.ShowError("Apply Library not currently supported.");
        Log.Error($"Apply Library not currently supported.");
    }

    public ICommand CheckOutCommand { get; }

    /// <summary>
    /// Waits for a login first. Files with status "Unknown" are skipped. Each file is fetched again
    /// from the server and changed there, and the first failed fetch stops the loop, leaving the
    /// remaining selected files untouched.
    /// </summary>
    private async void CheckOut()
    {
        await CheckIfUserIsLogged();
        foreach (var fileDto in SelectedFileDtos)
        {
            if (fileDto.Status == "Unknown")
            {
                continue;
            }

            var fileDto2 = await HttpService.Get<FileDto>($"file/{fileDto.Id}");
            if (fileDto2 is null)
            {
                NotificationService.ShowError("Failed to Check Out File.");
                Log.Error($"Failed to Check Out File.");
                return;
            }

            fileDto2.CheckedOutBy = AuthService.Instance.Session.UserLogicalId;
            fileDto2.Status = "Checked out";

            Log.Information($"{fileDto.Name} checked out.");
            await SyncFile(fileDto2);
        }
    }

    /// <summary>
    /// Returns at once when a session exists. Otherwise it shows a login dialog with no buttons,
    /// pre-filled with the last dealer code and username, which closes itself after a successful
    /// login attempt. The method then awaits that close.
    /// </summary>
    private static async Task CheckIfUserIsLogged()
    {
        if (AuthService.Instance.Session != null)
            return;
        
        if (AuthService.Instance.Session == null)
        {
            var vm = new LoginViewModel
            {
                DealerCode = Settings.Default.LastUsedDealerCode,
                Username = Settings.Default.LastUsedUsername
            };
            DialogService.ShowDialog(
                vm,
                Array.Empty<DialogButton>(),
                title: "Login",
                resultCallback: async x =>
                {
                    await AuthService.LoginAttempt(x, vm, async dialogResult =>
                    {
                        if (dialogResult)
                            DialogService.Close();
                    });
                }
            );

            await DialogService.WaitForCloseAsync();
        }
    }

    public ICommand CheckInCommand { get; }

    /// <summary>
    /// Works on clones, so local DTOs change only through UpdateFileDto with the server's reply.
    /// Check-in clears the checkout and review fields and sets the status to "Awaiting Review".
    /// </summary>
    private async void CheckIn()
    {
        foreach (var fileDto in SelectedFileDtos)
        {
            var clonedFileDto = (FileDto)fileDto.Clone();
            clonedFileDto.CheckedOutBy = null;
            clonedFileDto.Status = "Awaiting Review";
            clonedFileDto.ReviewedOn = null;
            clonedFileDto.ReviewedBy = null;

            Log.Information($"{clonedFileDto.Name} checked in.");
            await SyncFile(clonedFileDto);
        }
    }

    public ICommand IssueToCommand { get; }

    /// <summary>
    /// Does nothing unless the command parameter is a PersonDto. That person's id is set as
    /// IssuedTo on each selected file.
    /// </summary>
    private async void Issue(object? user)
    {
        await CheckIfUserIsLogged();
        if (user is PersonDto employee)
        {
            foreach (var fileDto in SelectedFileDtos)
            {
                var clonedFileDto = (FileDto)fileDto.Clone();
                clonedFileDto.IssuedTo = employee.LogicalId;
                clonedFileDto.Status = "Issued";

                Log.Information($"{clonedFileDto.Name} issued.");
                await SyncFile(clonedFileDto);
            }
        }
    }

    public ICommand? RejectCommand { get; set; }

    /// <summary>
    /// Sets the status of a clone of each selected DTO to "Rejected" and sends it through SyncFile.
    /// </summary>
    private async void Reject()
    {
        foreach (var fileDto in SelectedFileDtos)
        {
            var clonedFileDto = (FileDto)fileDto.Clone();
            clonedFileDto.Status = "Rejected";

            Log.Information($"{clonedFileDto.Name} rejected.");
            await SyncFile(clonedFileDto);
        }
    }

    public ICommand? ApproveCommand { get; set; }

    /// <summary>
    /// Records the approval time in UTC and, when a session exists, the reviewer, on a clone of
    /// each selected DTO.
    /// </summary>
    private async void Approve()
    {
        foreach (var fileDto in SelectedFileDtos)
        {
            var clonedFileDto = (FileDto)fileDto.Clone();
            clonedFileDto.Status = "Approved";
            clonedFileDto.ReviewedOn = DateTime.UtcNow;
            clonedFileDto.ReviewedBy = AuthService.Instance.Session?.UserLogicalId;

            Log.Information($"{clonedFileDto.Name} approved.");
            await SyncFile(clonedFileDto);
        }
    }

    /// <summary>
    /// Yields the DTOs of selected files that have one, and an empty array when Files is null or
    /// empty. The Where query runs again each time it is enumerated.
    /// </summary>
    private IEnumerable<FileDto> SelectedFileDtos
    {
        get
        {
            if (JobData?.Files is null || JobData.Files.Any() is false)
                return Array.Empty<FileDto>();

            return JobData.Files.Where(x => x.IsSelected && x.Dto is not null).Select(x => x.Dto!);
        }
    }

    /// <summary>
    /// Names that are not whitelisted are dropped without a message. A PUT is sent only after a
    /// sync has set LastSyncTime, and the server's reply is applied locally through UpdateFileDto.
    /// Exceptions are not caught here, and the spinner is released in finally.
    /// </summary>
    private async Task SyncFile(FileDto fileDto)
    {
        if (!FileSyncWhitelist.IsFileWhitelisted(fileDto.Name))
        {
            return;
        }
        try
        {
            SpinnerService.Engage();
            if (LastSyncTime is not null)
            {
                var result = await HttpService.Put<FileDto>($"file/{fileDto.Id}", fileDto);
                if (result is not null)
                    JobData.UpdateFileDto(result);
            }
            else
            {
                NotificationService.ShowMessage("Files are not synchronized.");
                Log.Error($"Files are not synchronized.");
            }


        }
        finally
        {
            SpinnerService.Release();
        }
    }

    /// <summary>
    /// The setter does not store the value directly. It sends the lock change on a pool thread and
    /// stores the value and updates LockedByFullName only when UpdateFolder reports success.
    /// Exceptions are caught and shown.
    /// </summary>
    public bool IsLocked
    {
        get => _isLocked;
        set
        {
            _ = Task.Run(async () =>
            {
                try
                {
                    if (await UpdateFolder(lockFolder: value))
                    {
                        SetProperty(ref _isLocked, value);
                        if (value)
                        {
                            NotificationService.ShowMessage("Folder is locked.");
                            Log.Information($"Folder is locked.");
                            LockedByFullName = $"Locked by {AuthService.Instance.Session.UserName}";
                        }
                        else
                        {
                            NotificationService.ShowMessage("Folder is unlocked.");
                            Log.Information($"Folder is unlocked.");
                            LockedByFullName = string.Empty;
                        }
                    }
                }
                catch (Exception ex)
                {
                    NotificationService.ShowError(ex.Message);
                    Log.Error(ex.Message);
                }
            });
        }
    }

    public string LockedByFullName
    {
        get => _lockedByFullName;
        set => SetProperty(ref _lockedByFullName, value);
    }

    /// <summary>
    /// Sends only the folder id and LockedBy, where null clears the lock. Guid.Parse throws on an
    /// empty or invalid FolderId, and the IsLocked setter catches that. It returns true when the
    /// server returned a folder.
    /// </summary>
    private async Task<bool> UpdateFolder(bool lockFolder)
    {
        var folder = new FolderDto
        {
            Id = Guid.Parse(JobData.FolderId),
            LockedBy = lockFolder ? AuthService.Instance.Session.UserLogicalId : null,
        };

        try
        {
            SpinnerService.Engage();

            var folderResult = await HttpService.Put<FolderDto>($"folder/{folder.Id}", folder);
            if (folderResult is not null)
                Log.Information($"{folder.Name} updated.");

            return folderResult is not null;
        }
        finally
        {
            SpinnerService.Release();
        }
    }


    #endregion
}
