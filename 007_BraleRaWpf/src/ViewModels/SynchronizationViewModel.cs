/*
 * Backs a view that lists a job folder's files from the folder sync service and lets the user
 * filter the list, run a sync, change the workflow state of selected files in bulk and back up the
 * job. The file list belongs to the sync service: FilesViewSource wraps its Files collection, and
 * the view model subscribes as a listener so the service can push property changes and sync
 * completion back to the view. Each state change (check out, check in, issue, reject, approve)
 * first checks that the selected files are synced and that at least one is selected. It then
 * clones each selected file, edits the clone, sends it to the service and maps the returned file
 * onto the original through the dispatcher. Long operations wrap their work in spinner Engage and
 * Release calls keyed by the method name.
 */
using System.ComponentModel;
using System.IO;
using System.Windows.Data;
using System.Windows.Input;
using ALTENOR.Common.Dto;
using ALTENOR.Common.Infrastructure;
using ALTENOR.Common.Services;
using AutoMapper;
using BraleRa.Wpf.Enums;
using BraleRa.Wpf.Infrastructure.Base;
using BraleRa.Wpf.Model;
using BraleRa.Wpf.Services;
using BraleRa.Wpf.Services.PrismDialogService;
using Prism.Commands;
using Prism.Dialogs;
using Prism.Ioc;
using Microsoft.Extensions.Logging;

namespace BraleRa.Wpf.ViewModels;

public class SynchronizationViewModel: BaseViewModel, IJobFolderSyncListener
{

    #region Constructors ================================================================================================

    /// <inheritdoc />
    /// <summary>
    /// An explicit constructor needed for designer.
    /// </summary>
    public SynchronizationViewModel()
    {
        // Resolves a service from the Prism container and discards the result. No fields are set,
        // so the commands and FilesViewSource stay null in an instance built this way.
        ContainerLocator.Container.Resolve<ISolrifenSettingService>();
    }

    public SynchronizationViewModel(
        INotificationService notificationServiceInstance, 
        IJobFolderSyncService jobFolderSyncService, 
        ISpinnerService spinnerService, 
        IFileSyncWhitelistService fileSyncWhitelistService, 
        ILogger<SynchronizationViewModel> logger,
        IJobDataService jobDataService,
        IDispatcher dispatcher,  
        IJobBackupService backupService, 
        IDialogService dialogService, 
        IMapper mapper)
    {
        _notificationServiceInstance = notificationServiceInstance ?? throw new ArgumentNullException(nameof(notificationServiceInstance));
        _jobFolderSyncService = jobFolderSyncService ?? throw new ArgumentNullException(nameof(jobFolderSyncService));
        _spinnerService = spinnerService ?? throw new ArgumentNullException(nameof(spinnerService));
        _fileSyncWhitelistService = fileSyncWhitelistService ?? throw new ArgumentNullException(nameof(fileSyncWhitelistService));
        _backupService = backupService ?? throw new ArgumentNullException(nameof(backupService));
        _dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));

        // Registers this instance as a listener so the service can call OnSyncCompletedAsync and
        // OnJobFolderSyncPropertyUpdatedAsync. Dispose unsubscribes it again.
        _jobFolderSyncService.Subscribe(this);

        // Each filter command swaps the view's filter and passes its command parameter through as
        // the label shown in FileFilterText.
        SetShowAllFilterCommand = new DelegateCommand<object>(p => ApplyFilter(ShowAll, p));
        SetShowSyncedFilterCommand = new DelegateCommand<object>(p => ApplyFilter(ShowSynced, p));
        SetShowDrawingsFilterCommand = new DelegateCommand<object>(p => ApplyFilter(ShowDrawings, p));

        SyncFolderCommand = new AsyncDelegateCommand(SyncFolderAsync);
        CheckOutCommand = new AsyncDelegateCommand(CheckOutAsync);
        CheckInCommand = new AsyncDelegateCommand(CheckInAsync);
        IssueToCommand = new AsyncDelegateCommand<object>(IssueAsync);
        ApproveCommand = new AsyncDelegateCommand(ApproveAsync);
        RejectCommand = new AsyncDelegateCommand(RejectAsync);

        BackupCommand = new AsyncDelegateCommand(BackupCommandMethod);

        SetFileReadOnlyCommand = new DelegateCommand<FileModel>(OnFileReadOnlyCommand);

        // Lets the view ask for IsAnyItemChecked to be re-evaluated, because selection changes on
        // FileModel items are not observed here.
        SetVisibilityStateOfActionButtons = new DelegateCommand(() => { RaisePropertyChanged(nameof(IsAnyItemChecked)); });

        // The source is the service's own Files collection, not a copy, so filtering and sorting
        // act on the same items the service updates.
        FilesViewSource = new CollectionViewSource { Source = _jobFolderSyncService.Files };
        
        // Starts on the whitelist filter. At this point the label argument still holds the field
        // default "SHOW SYNCED".
        ApplyFilter(ShowSynced, _fileFilterText);

        _logger = logger;
        _jobDataService = jobDataService ?? throw new ArgumentNullException(nameof(jobDataService));
        _dispatcher = dispatcher;
        _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
    }

    #endregion


    #region Public Properties ===========================================================================================

    public CollectionViewSource FilesViewSource { get; }

    public bool IsAnyItemChecked
    {
        // Recomputed from Files on every read and also stored in the backing field. When Files is
        // null, the comparison with true yields false.
        get => _isAnyItemChecked = _jobFolderSyncService.Files?.Any(item => item.IsSelected) == true;
        set => SetProperty(ref _isAnyItemChecked, value);
    }

    /// <summary>
    /// Lock and modification details are read directly from the sync service. They refresh in the
    /// view only when the service reports their name through OnJobFolderSyncPropertyUpdatedAsync.
    /// </summary>
    public bool IsLocked => _jobFolderSyncService.IsLocked;

    public string LockedByFullName => _jobFolderSyncService.LockedByFullName;

    public DateTime? LastSynchronizedOn => _jobFolderSyncService.LastSynchronizedOn;

    public Guid? LastModifiedBy => _jobFolderSyncService.LastModifiedBy;

    public DateTime? LastModifiedOn => _jobFolderSyncService.LastModifiedOn;

    /// <summary>
    /// Label of the active filter; it is set only through ApplyFilter.
    /// </summary>
    public string FileFilterText
    {
        get => _fileFilterText;
        private set => SetProperty(ref _fileFilterText, value);
    }

    #endregion


    #region Commands ====================================================================================================

    public ICommand SetVisibilityStateOfActionButtons { get; }

    public ICommand SetShowAllFilterCommand { get; }

    public ICommand SetShowSyncedFilterCommand { get; }

    public ICommand SetShowDrawingsFilterCommand { get; }

    public ICommand SetFileReadOnlyCommand { get; }

    public ICommand CheckOutCommand { get; }

    public ICommand CheckInCommand { get; }

    public ICommand IssueToCommand { get; }

    public ICommand RejectCommand { get; }

    public ICommand SyncFolderCommand { get; }

    public ICommand ApproveCommand { get; }
    
    public ICommand BackupCommand { get; }
    
    #endregion


    #region Public Properties

    /// <summary>
    /// Both values fall back to an empty string when no job data is loaded, and they are the keys
    /// passed to the backup service.
    /// </summary>
    public string JobNumber => _jobDataService.Data?.JobNumber ?? String.Empty;
    public string CustomerName => _jobDataService.Data?.CustomerName ?? String.Empty;
    #endregion
    
    #region Private Methods =============================================================================================

    private void OnFileReadOnlyCommand(FileModel fileModel)
    {
        // Files missing on disk are ignored. Otherwise the model flag is flipped first and the new
        // value is then written to the file's attribute.
        if (fileModel is not null && File.Exists(fileModel.Path))
        {
            fileModel.IsReadOnly = !fileModel.IsReadOnly;
            FileHelper.SetFileReadOnlyAttribute(fileModel.Path, fileModel.IsReadOnly);
        }
    }

    private void ShowAll(object sender, FilterEventArgs e) { e.Accepted = true; }

    private void ShowSynced(object sender, FilterEventArgs e)
    {
        var fileDto = e.Item as FileModel;
        // Only FileModel items whose name the whitelist service accepts are shown.
        e.Accepted = fileDto is not null && _fileSyncWhitelistService.IsFileWhitelisted(fileDto.Name);
    }

    private void ShowDrawings(object sender, FilterEventArgs e)
    {
        // Matches the .dxf and .dwg extensions in any case, so PLAN.DWG is accepted and plan.pdf
        // is not.
        e.Accepted = e.Item is FileModel fileDto &&
                     (fileDto.Name.EndsWith(".dxf", StringComparison.InvariantCultureIgnoreCase) ||
                      fileDto.Name.EndsWith(".dwg", StringComparison.InvariantCultureIgnoreCase));
    }

    private void ApplyFilter(FilterEventHandler filter, object? o)
    {
        // Detaching the previous handler keeps only one filter attached at a time, so switching
        // filters replaces the old one instead of adding to it.
        if (_currentFilter != null)
        {
            FilesViewSource.Filter -= _currentFilter;
        }

        _currentFilter = filter;

        FilesViewSource.Filter += _currentFilter;
        // A null parameter sets the label to an empty string.
        FileFilterText = o?.ToString() ?? string.Empty;
    }

    private async Task SyncFolderAsync()
    {
        await _spinnerService.Engage(nameof(SyncFolderAsync));

        try
        {
            await _jobFolderSyncService.PerformSyncAsync(false);

            // After a sync the view is sorted by Name, ascending. Clearing first stops sort
            // descriptions from piling up across repeated syncs.
            FilesViewSource.View.SortDescriptions.Clear();
            FilesViewSource.View.SortDescriptions.Add(new SortDescription("Name",
                ListSortDirection.Ascending));
            FilesViewSource.View.Refresh();
        }
        catch (Exception ex)
        {
            // Errors are shown and logged, not rethrown, so the command completes and the finally
            // block releases the spinner.
            await _dialogService.ShowErrorDialogAsync(ex.Message, ex);
            _logger.LogError(ex, "An error occurred while syncing the folder.");
        }
        finally
        {
            await _spinnerService.Release(nameof(SyncFolderAsync));
        }
    }

    private async Task CheckOutAsync()
    {
        // Unsynced files are reported before an empty selection. With nothing selected,
        // IsSyncedAsync returns true, so the "select files" dialog appears instead.
        if (await IsSyncedAsync("Check Out") is false || await NoFilesSelectedAsync()) return;
        
        await _spinnerService.Engage(nameof(CheckOutAsync));
        try
        {
            // Files are sent one at a time. A failure on one file is reported inside
            // ExecuteFileCommandAsync, and the loop goes on with the next file.
            foreach (var fileDto in SelectedFileDtos)
            {
                await ExecuteFileCommandAsync(fileDto,
                    clone =>
                    {
                        clone.CheckedOutBy = AuthService.Instance.Session.UserLogicalId;
                        clone.Status = "Checked Out";
                    },
                    "checked out",
                    "failed to check out");
            }
        }
        finally
        {
            await _spinnerService.Release(nameof(CheckOutAsync));
        }
    }

    private async Task CheckInAsync()
    {
        if (await NoFilesSelectedAsync() || await IsSyncedAsync("Check In") is false) return;
      
        await _spinnerService.Engage(nameof(CheckInAsync));
        try
        {
            foreach (var fileDto in SelectedFileDtos)
            {
                await ExecuteFileCommandAsync(fileDto,
                    clone =>
                    {
                        // Checking in clears the checkout owner and any earlier review, so a file
                        // that was approved before must be reviewed again.
                        clone.CheckedOutBy = null;
                        clone.Status = "Awaiting Review";
                        clone.ReviewedOn = null;
                        clone.ReviewedBy = null;
                    },
                    "checked in",
                    "failed to check in");
            }
        }
        finally
        {
            await _spinnerService.Release(nameof(CheckInAsync));
        }
    }

    private async Task IssueAsync(object user)
    {
        // Returns silently when the parameter is not a PersonDto, but only after the sync and
        // selection checks have run and possibly shown their dialogs.
        if (await IsSyncedAsync("Issue") is false || await NoFilesSelectedAsync() ||
            user is not PersonDto employee) return;
        
        await _spinnerService.Engage(nameof(IssueAsync));
        try
        {
            foreach (var fileDto in SelectedFileDtos)
            {
                await ExecuteFileCommandAsync(fileDto,
                    clone =>
                    {
                        clone.IssuedTo = employee.LogicalId;
                        clone.Status = "Issued";
                    },
                    "issue",
                    "failed to issue");
            }
        }
        finally
        {
            await _spinnerService.Release(nameof(IssueAsync));
        }

    }

    private async Task RejectAsync()
    {
        if (await IsSyncedAsync("Reject") is false || await NoFilesSelectedAsync()) return;
        
        await _spinnerService.Engage(nameof(RejectAsync));
        try
        {
            foreach (var fileDto in SelectedFileDtos)
            {
                // Rejecting changes only the status; the review fields keep their previous values.
                await ExecuteFileCommandAsync(fileDto,
                    clone => { clone.Status = "Rejected"; },
                    "rejected",
                    "failed to reject");
            }
        }
        finally
        {
            await _spinnerService.Release(nameof(RejectAsync));
        }
    }

    private async Task ApproveAsync()
    {
        if (await IsSyncedAsync("Approve") is false || await NoFilesSelectedAsync()) return;
        
        await _spinnerService.Engage(nameof(ApproveAsync));
        try
        {
            foreach (var fileDto in SelectedFileDtos)
            {
                await ExecuteFileCommandAsync(fileDto,
                    clone =>
                    {
                        clone.Status = "Approved";
                        // Approval stamps the review time in UTC and the reviewing user. With no
                        // session, ReviewedBy is set to null.
                        clone.ReviewedOn = DateTime.UtcNow;
                        clone.ReviewedBy = AuthService.Instance.Session?.UserLogicalId;
                    },
                    "approved",
                    "failed to approve");
            }
        }
        finally
        {
            await _spinnerService.Release(nameof(ApproveAsync));
        }
    }

    private async Task ExecuteFileCommandAsync(FileModel fileModel, Action<FileModel> mutateClone, string successMessage, string failureMessage)
    {
        // The original model stays unchanged until the service answers, so a failed call does not
        // leave the list showing a state the service never returned.
        var cloned = fileModel.Clone();
        mutateClone(cloned);

        try
        {
            var result = await _jobFolderSyncService.SyncFile(cloned);
            if (result != null)
            {
                // The returned file is copied onto the existing instance through the dispatcher,
                // so the same object stays in Files and in the view's bindings.
                await _dispatcher.InvokeAsync(() => _mapper.Map(result, fileModel));
                _logger.LogInformation("{File} {Action}.", fileModel.Name, successMessage);
            }
            else
            {
                // A null result counts as a failure; for a file named a.dwg on check-in, the
                // dialog reads "a.dwg failed to check in."
                await _dialogService.ShowErrorDialogAsync($"{fileModel.Name} {failureMessage}.");
                _logger.LogWarning("{File} {Action} (server returned null).", fileModel.Name, failureMessage);
            }
        }
        catch (Exception ex)
        {
            await _dialogService.ShowErrorDialogAsync($"{fileModel.Name}: {ex.Message}", ex);
            _logger.LogError(ex, "{File} {Action} due to exception.", fileModel.Name, failureMessage);
        }
    }

    /// <summary>
    /// Returns a snapshot array of the selected files, or an empty array when Files is null or
    /// empty. Each access queries again, so the checks and the loop each take their own snapshot.
    /// </summary>
    private IEnumerable<FileModel> SelectedFileDtos => !(_jobFolderSyncService.Files?.Any() ?? false)
                                                       ? Array.Empty<FileModel>()
                                                       : _jobFolderSyncService.Files.Where(x => x.IsSelected).ToArray();

    private async Task<bool> IsSyncedAsync(string operation)
    {
        // A selected file with an empty Id counts as unsynced, and one such file blocks the whole
        // operation. An empty selection passes this check.
        if (SelectedFileDtos.Any(x => x.Id == Guid.Empty))
        {
            await _dialogService.ShowErrorDialogAsync($"Sync files before performing {operation}.");
            _logger.LogError("Failed to {Operation} on File - some files were not synced.", operation);
            return false;
        }
        
        return true;
    }

    private async Task<bool> NoFilesSelectedAsync()
    {
        // Returns true when the operation must stop, which is why callers return on true.
        if (SelectedFileDtos.Count() is 0)
        {
            await _dialogService.ShowErrorDialogAsync("Select files before performing a change.");
            return true;
        }

        return false;
    }


    /// <summary>
    /// Gets called when sync is completed.
    /// </summary>
    public Task OnSyncCompletedAsync()
    {
        // Refreshing re-runs the current filter and sort over the shared Files collection after
        // the service has changed it.
        FilesViewSource.View.Refresh();
        RaisePropertyChanged(nameof(FilesViewSource));
        return Task.CompletedTask;
    }

    public Task OnJobFolderSyncPropertyUpdatedAsync(string name)
    {
        // The service's property name is forwarded unchanged, so it must match a property here,
        // such as IsLocked or LastModifiedOn, for a binding to update.
        RaisePropertyChanged(name);
        return Task.CompletedTask;
    }

    private async Task BackupCommandMethod()
    {
        await _spinnerService.Engage(nameof(BackupCommandMethod));

        try
        {
            // The backup is keyed by JobNumber and CustomerName, which are empty strings when no
            // job data is loaded.
            var (status, problematicFiles) = await _backupService.BackupAsync(JobNumber, CustomerName);
            switch (status)
            {
                case BackupStatus.Success:
                {
                    var message = $"Backup completed successfully for job {JobNumber}.";
                    _logger.LogInformation(message);
                    await _notificationServiceInstance.ShowMessageAsync(message);
                    break;
                }
                case BackupStatus.PartialSuccess:
                {
                    // Problem file names are upper-cased and joined with commas. For example,
                    // a.dwg and b.dxf give "Backup completed with 2 issue(s). Problematic file(s):
                    // A.DWG, B.DXF."
                    string problematicFilesText =
                        string.Join(", ", problematicFiles.Select(f => f.ToUpper()));
                    var message = $"Backup completed with {problematicFiles.Count} issue(s). " +
                                  $"Problematic file(s): {problematicFilesText}.";
                    await _notificationServiceInstance.ShowMessageAsync(message);
                    _logger.LogInformation(message);
                    break;
                }
                case BackupStatus.Failed:
                {
                    await _notificationServiceInstance.ShowMessageAsync("Backup Failed.");
                    break;
                }
                default:
                    // An unknown status throws here; the catch below turns it into the error
                    // dialog, and the spinner is still released.
                    throw new ArgumentOutOfRangeException();
            }
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Backup failed in command method.");
            await _dialogService.ShowErrorDialogAsync("Backup failed: " + e.Message, e);
        }
        finally
        {
            await _spinnerService.Release(nameof(BackupCommandMethod));
        }
    }

    public override void Dispose()
    {
        // Unsubscribing stops the sync service from calling back into a disposed view model.
        _jobFolderSyncService?.UnSubscribe(this);
        base.Dispose();
    }
    #endregion


    #region Private Members =============================================================================================

    private readonly INotificationService _notificationServiceInstance;
    private readonly IJobFolderSyncService _jobFolderSyncService;
    private readonly ISpinnerService _spinnerService;
    private readonly IFileSyncWhitelistService _fileSyncWhitelistService;
    private readonly ILogger<SynchronizationViewModel> _logger;
    private readonly IDispatcher _dispatcher;
    private readonly IJobDataService _jobDataService;
    private readonly IDialogService _dialogService;
    private IJobBackupService _backupService;
    private readonly IMapper _mapper;

    /// <summary>
    /// The handler currently attached to FilesViewSource.Filter, kept so that ApplyFilter can
    /// detach it.
    /// </summary>
    private FilterEventHandler? _currentFilter;
    private bool _isAnyItemChecked; 
    
    /// <summary>
    /// The initial label, matching the ShowSynced filter that the constructor applies.
    /// </summary>
    private string _fileFilterText = "SHOW SYNCED";

    #endregion

}
