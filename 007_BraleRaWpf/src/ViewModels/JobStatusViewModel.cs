/*
 * Holds the job board for the loaded job folder and lets the user load it, move it to a new
 * status, start a workflow, edit it, and view its log history. GetDataAsync fetches the board by
 * folder id, and a folder without a board yields a board whose status is None, which every command
 * treats as "no board". Status changes pass through UpdateJobBoardByStatusAsync, which checks the
 * transition table and applies server defaults before a PUT. StartWorkflowForStatusAsync instead
 * builds and POSTs a new board when none exists. Server calls are bracketed by spinner Engage and
 * Release.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using AutoMapper;
using BraleRa.Wpf.Infrastructure.Base;
using BraleRa.Wpf.Model;
using BraleRa.Wpf.Services;
using BraleRa.Wpf.Services.PrismDialogService;
using CaltaNia.Common.Extensions;
using ALTENOR.Common.Dto;
using ALTENOR.Common.Enums;
using ALTENOR.Common.Extensions;
using ALTENOR.Common.Helpers;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Dialogs;
using Prism.Ioc;

namespace BraleRa.Wpf.ViewModels;

public class JobStatusViewModel : BaseViewModel
{
    private readonly IHttpService _httpServiceInstance;
    private readonly IJobDataService _jobDataService;
    private readonly ILogger<JobStatusViewModel> _logger;
    private readonly IMapper _mapper;
    private readonly INotificationService _notificationServiceInstance;
    private readonly ISpinnerService _spinnerServiceInstance;
    /// <summary>
    /// Used only by GetCurrentJobBoardStatusAsync, so overlapping loads run one at a time instead
    /// of interleaving their spinner and property updates.
    /// </summary>
    private readonly SemaphoreSlim _semaphore = new(1, 1);
    private JobBoardModel? _currentJobBoardStatus;

    private string? _objectHolderName;

    private readonly IDialogService _dialogService;

    public JobStatusViewModel(
        INotificationService notificationService,
        ISpinnerService spinnerService,
        IJobDataService jobDataService,
        IHttpService httpService,
        IDialogService dialogService,
        IMapper mapper)
    {
        _httpServiceInstance = httpService;
        _spinnerServiceInstance = spinnerService;
        _notificationServiceInstance = notificationService;
        _jobDataService = jobDataService;
        // Only the mapper is null-checked; the other injected services are stored as given.
        _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
        // The logger comes from the Prism container rather than the constructor parameters.
        _logger = ContainerLocator.Container.Resolve<ILogger<JobStatusViewModel>>();
        EditJobBoardCommand = new AsyncDelegateCommand(EditJobBoardStatusAsync);
        HistoryJobBoardCommand = new AsyncDelegateCommand(HistoryJobBoardAsync);
        StartWorkflowForStatusCommand =
            new AsyncDelegateCommand<string>(StartWorkflowForStatusAsync);
        SetJobStatusTransitionCommand =
            new AsyncDelegateCommand<string>(SetJobStatusTransitionAsync);
        _dialogService = dialogService;
    }

    public ICommand EditJobBoardCommand { get; }

    public ICommand? HistoryJobBoardCommand { get; }
    public ICommand? StartWorkflowForStatusCommand { get; }
    public ICommand? SetJobStatusTransitionCommand { get; }

    public string? ObjectHolderName
    {
        get => _objectHolderName;
        set => SetProperty(ref _objectHolderName, value);
    }

    public JobBoardModel? CurrentJobBoardStatus
    {
        get => _currentJobBoardStatus;
        set
        {
            // SetProperty returns true only when the value actually changes, so ObjectHolderName
            // is recomputed only then; a null board gives an empty holder name.
            if (SetProperty(ref _currentJobBoardStatus, value))
                ObjectHolderName = value is not null
                    ? GetObjectHolderName(value.Status)
                    : string.Empty;
        }
    }

    /// <summary>
    /// Runs from a command whose string parameter must parse as a JobBoardStatus name. A failed
    /// parse or a missing board returns silently, before the spinner is engaged.
    /// </summary>
    private async Task SetJobStatusTransitionAsync(string newStatus)
    {
        if (!Enum.TryParse<JobBoardStatus>(newStatus, out var newStatusOutput))
            return;
        if (CurrentJobBoardStatus is null) return;

        try
        {
            // Engaged inside the try, so the finally block releases it even on the early returns
            // below.
            await _spinnerServiceInstance.Engage();

            // Returns null after already showing a dialog for a disallowed transition. It throws
            // when the status is None, and the catch below then shows "There is no current job
            // board." as the message.
            var updatedJobBoard = await UpdateJobBoardByStatusAsync(newStatusOutput);
            if (updatedJobBoard is null) return;

            // The id placeholder is filled from the current board, e.g. Id 42 gives "jobboard/42".
            var result = await _httpServiceInstance.PutAsync<JobBoardDto>(
                "jobboard/{id}".Replace("{id}", CurrentJobBoardStatus.Id.ToString()),
                updatedJobBoard.Instance());
            updatedJobBoard = _mapper.Map<JobBoardModel>(result);

            // The server result is mapped before this check, so an empty server reply ends here
            // with a general error dialog.
            if (updatedJobBoard is null)
            {
                await _dialogService.ShowErrorDialogAsync(
                    "Error: Job board status not updated. Please contact support.");
                _logger.LogInformation("Job Board status was not updated to " + newStatus + ".");
                return;
            }

            // Going through the property setter also refreshes ObjectHolderName for the new status
            // category.
            CurrentJobBoardStatus = updatedJobBoard;
            await _notificationServiceInstance.ShowMessageAsync(
                "Job board status updated successfully.");
            _logger.LogInformation("Job board status updated successfully to " + newStatus + ".");
        }
        catch (Exception ex)
        {
            // Catches failures from the PUT, the defaults fetch and the mapping, and shows the
            // exception message to the user.
            await _dialogService.ShowErrorDialogAsync(
                "Failed to update Job Board - " + ex.Message + ".");
            _logger.LogError(ex, "Failed to update Job Board - " + ex.Message + ".");
        }
        finally
        {
            await _spinnerServiceInstance.Release();
        }
    }

    /// <summary>
    /// Callers must catch the exception thrown when there is no board or its status is None. A
    /// missing or null transition list, or a target not in that list, shows a dialog and returns
    /// null. Otherwise the status and defaults are applied to the object returned by Instance().
    /// </summary>
    private async Task<JobBoardModel?> UpdateJobBoardByStatusAsync(JobBoardStatus newStatus)
    {
        if (CurrentJobBoardStatus is null || CurrentJobBoardStatus.Status == JobBoardStatus.None)
            throw new NullReferenceException("There is no current job board.");

        // Ensure Transitions dictionary is properly initialized
        if (!JobBoardStatusHelper.Transitions.TryGetValue(CurrentJobBoardStatus.Status,
                out var possibleTransitions) || possibleTransitions is null)
        {
            _logger?.LogError(
                $"Transitions list could not be loaded for {CurrentJobBoardStatus.Status}. Ensure the Transitions dictionary is properly initialized.");
            await _dialogService.ShowErrorDialogAsync(
                $"Transitions list could not be loaded for {CurrentJobBoardStatus.Status}. Ensure the Transitions dictionary is properly initialized.");
            return null;
        }

        // Check if the new status is a valid transition
        if (!possibleTransitions.Contains(newStatus))
        {
            _logger?.LogError(
                $"Status {newStatus} not found in transitions list for current status {CurrentJobBoardStatus.Status}. Possible transitions: {string.Join(", ", possibleTransitions)}");
            await _dialogService.ShowErrorDialogAsync(
                $"Status {newStatus} is not a valid transition for the current status {CurrentJobBoardStatus.Status}. Possible transitions: {string.Join(", ", possibleTransitions)}");
            return null;
        }

        var currentResult = CurrentJobBoardStatus.Instance();
        currentResult.SetStatus(newStatus);

        // Applied after SetStatus so the due dates and assignee match the new status, not the old
        // one.
        await ApplyDefaultsAsync(newStatus, currentResult);

        return currentResult;
    }

    /// <summary>
    /// Fetches the whole defaults list on every call and uses the first entry for the new status.
    /// No match leaves the model unchanged. A match overwrites AssignedTo and ProjectDue only when
    /// the default has a value. StatusDue is always overwritten and becomes null when the default
    /// has no duration.
    /// </summary>
    private async Task ApplyDefaultsAsync(JobBoardStatus newStatus, JobBoardModel currentResult)
    {
        var allDefaults = await _httpServiceInstance.GetAsync<IList<JobBoardStatusDefaultDto>>(
            "jobboard/defaults");
        _logger.LogInformation("ApplyDefaults - Job Board Defaults loaded.");

        // A null list from the server makes FirstOrDefault throw, and the calling command's catch
        // block handles that.
        var defaults = allDefaults.FirstOrDefault(d =>
            d.JobBoardStatus == newStatus);
        if (defaults is not null)
        {
            if (defaults.DefaultAssignedTo is not null)
                currentResult.AssignedTo = defaults.DefaultAssignedTo.Value;

            if (defaults.ProjectDueDuration.HasValue)
                currentResult.ProjectDue =
                    DateTime.Today.Date.AddBusinessDays(defaults.ProjectDueDuration.Value);
            currentResult.StatusDue =
                defaults.StatusDueDuration is not null
                    ? DateTime.Today.Date.AddBusinessDays(defaults.StatusDueDuration.Value)
                    : null;
        }
    }

    /// <summary>
    /// Edits only a board whose status is not None. It opens the edit dialog with the board and the
    /// category read from the status attribute. On OK it copies the four returned fields onto the
    /// current board in place. No server call is made here.
    /// </summary>
    private async Task EditJobBoardStatusAsync()
    {
        if (CurrentJobBoardStatus is null || CurrentJobBoardStatus.Status == JobBoardStatus.None)
        {
            await _dialogService.ShowErrorDialogAsync(
                "Current job board not found. Enter a job board workflow first.");
            return;
        }

        var currentCategory = CurrentJobBoardStatus.Status.GetEnumAttribute<JobBoardStatus, JobBoardStatusCategoryAttribute>();

        var param = new DialogParameters
        {
            { "JobBoardModel", CurrentJobBoardStatus.Instance() },
            { "CategoryStatus", currentCategory.Category }
        };

        var dialogResult = await _dialogService.ShowDialogAsync("JobBoardEditView", param);

        if (dialogResult.Result == ButtonResult.OK)
            if (dialogResult.Parameters.TryGetValue("JobBoardModel", out JobBoardModel? result))
            {
                CurrentJobBoardStatus.AssignedTo = result.AssignedTo;
                CurrentJobBoardStatus.ProjectDue = result.ProjectDue;
                CurrentJobBoardStatus.StatusDue = result.StatusDue;
                CurrentJobBoardStatus.Status = result.Status;

                // The setter is bypassed because the same object is mutated, so the change is
                // raised by hand. ObjectHolderName is not recomputed on this path.
                RaisePropertyChanged(nameof(CurrentJobBoardStatus));
            }
    }

    /// <summary>
    /// Chooses between two paths. An existing board with a non-None status goes through transition
    /// checking and a PUT. A missing board or one with status None gets a new board built and
    /// POSTed.
    /// </summary>
    private async Task StartWorkflowForStatusAsync(string newStatus)
    {
        if (!Enum.TryParse<JobBoardStatus>(newStatus, out var newStatusOutput))
            return;
        try
        {
            await _spinnerServiceInstance.Engage();

            JobBoardModel? jobBoardStatus;
            JobBoardDto? result;
            // For example, after GetDataAsync finds no board for the folder the status is None, so
            // the POST branch runs.
            if (CurrentJobBoardStatus is not null &&
                CurrentJobBoardStatus.Status != JobBoardStatus.None)
            {
                jobBoardStatus = await UpdateJobBoardByStatusAsync(newStatusOutput);
                if (jobBoardStatus is null) return;
                result = await _httpServiceInstance.PutAsync<JobBoardDto>(
                    "jobboard/{id}".Replace("{id}",
                        CurrentJobBoardStatus.Id.ToString()), jobBoardStatus);
                jobBoardStatus = _mapper.Map<JobBoardModel>(result);
            }
            else
            {
                // Throws when job data or the folder id is missing or invalid; the catch below
                // reports it as a creation error.
                jobBoardStatus = await GenerateNewJobBoardFromStatusAsync(newStatusOutput);
                result = await _httpServiceInstance.PostAsync<JobBoardDto>(
                    "jobboard", jobBoardStatus);
                jobBoardStatus = _mapper.Map<JobBoardModel>(result);
            }

            // The PUT or POST result is checked rather than the mapped model, so an empty server
            // reply ends here with a general error dialog.
            if (result is null)
            {
                await _dialogService.ShowErrorDialogAsync(
                    "Error: Job board status not updated. Please contact support.");
                _logger.LogInformation("Job Board status was not updated to " + newStatus + ".");
                return;
            }

            CurrentJobBoardStatus = jobBoardStatus;
            await _notificationServiceInstance.ShowMessageAsync(
                "Job board status updated successfully.");
            _logger.LogInformation("Job board status updated successfully to " + newStatus + ".");
        }
        catch (Exception ex)
        {
            await _dialogService.ShowErrorDialogAsync(
                "An error occurred while creating the Job Board. Contact support.", ex);
            // Failures on this path are logged at Information level, with the exception attached.
            _logger.LogInformation(ex, "An error occurred while creating the Job Board.");
        }
        finally
        {
            await _spinnerServiceInstance.Release();
        }
    }

    /// <summary>
    /// Needs loaded job data with a FolderId that parses as a Guid and a JobLogicalId, and throws
    /// otherwise. The name joins job number and customer name with an underscore, e.g. "1204" and
    /// "North" give "1204_North".
    /// </summary>
    private async Task<JobBoardModel> GenerateNewJobBoardFromStatusAsync(JobBoardStatus newStatus)
    {
        if (_jobDataService.Data is null || _jobDataService.Data.FolderId == null ||
            _jobDataService.JobLogicalId == null)
            throw new Exception("Job data is not loaded. Cannot create a job board.");
        if (string.IsNullOrEmpty(_jobDataService.Data.FolderId) ||
            !Guid.TryParse(_jobDataService.Data.FolderId, out var folderId))
            throw new Exception("Invalid FolderId. Cannot create a job board.");

        JobBoardModel result = new()
        {
            FolderId = folderId,
            JobLogicalId = _jobDataService.JobLogicalId.Value,
            CreateDate = DateTime.UtcNow,
            Name = _jobDataService.Data.JobNumber + "_" +
                   _jobDataService.Data.CustomerName
        };
        result.SetStatus(newStatus);

        await ApplyDefaultsAsync(newStatus, result);

        return result;
    }

    /// <summary>
    /// Requires a board with a non-None status. It fetches that board's log list and opens the
    /// history dialog with it. A null or empty list shows an error instead.
    /// </summary>
    private async Task HistoryJobBoardAsync()
    {
        if (CurrentJobBoardStatus is null || CurrentJobBoardStatus.Status == JobBoardStatus.None)
        {
            await _dialogService.ShowErrorDialogAsync(
                "Current job board not found. Enter a job board workflow first.");
            return;
        }

        // The outer try/finally wraps the inner catch so the spinner is released whether the fetch
        // succeeds, returns no logs, or throws.
        try
        {
            try
            {
                await _spinnerServiceInstance.Engage();
                var jobBoardLogList = await _httpServiceInstance.GetAsync<IList<JobBoardLogDto>>(
                    "jobboard/{id}/logs".Replace("{id}",
                        CurrentJobBoardStatus.Id.ToString()));
                if (jobBoardLogList is not null && jobBoardLogList.Count > 0)
                {
                    // Mapped into an ObservableCollection before being passed to the history
                    // dialog as "JobBoardLogList".
                    var models = _mapper.Map<ObservableCollection<JobBoardLogModel>>(jobBoardLogList);
                    var param = new DialogParameters
                    {
                        { "JobBoardLogList", models }
                    };

                    await _dialogService.ShowDialogAsync("JobBoardHistoryView", param);
                }
                else
                {
                    _logger.LogError("There are no Job Board Log records.");
                    await _dialogService.ShowErrorDialogAsync(
                        "There are no Job Board Log records.");
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "An error occurred while fetching the Job Board logs.");
                await _dialogService.ShowErrorDialogAsync(
                    "An error occurred while fetching the Job Board logs.", ex);
            }
        }
        finally
        {
            await _spinnerServiceInstance.Release();
        }
    }

    /// <summary>
    /// Maps the status category to a board name, e.g. a Submittal-category status gives
    /// "ApprovalDrawingsBoard". Any other category gives an empty string.
    /// </summary>
    private string GetObjectHolderName(JobBoardStatus status)
    {
        var category = JobBoardModel.GetCategory(status);
        return category switch
        {
            JobBoardStatusCategory.Initial => "EstimatingBoard",
            JobBoardStatusCategory.Submittal => "ApprovalDrawingsBoard",
            JobBoardStatusCategory.Shop => "DetailingBoard",
            _ => string.Empty
        };
    }

    public async Task GetDataAsync()
    {
        // Gets null only when no job data or no session exists, which clears the board. Otherwise
        // the DTO, possibly the status-None placeholder, is mapped and assigned. The helper has
        // already assigned a mapping of the same DTO when a board was found.
        var apiResult = await GetCurrentJobBoardStatusAsync();
        if (apiResult is null)
            CurrentJobBoardStatus = null;
        else
            CurrentJobBoardStatus = _mapper.Map<JobBoardModel>(apiResult);
    }

    /// <summary>
    /// Returns null only before locking, when job data or the session is absent. An empty FolderId
    /// or a null server reply yields a new DTO with status None rather than null.
    /// </summary>
    private async Task<JobBoardDto?> GetCurrentJobBoardStatusAsync()
    {
        if (_jobDataService.Data is null || AuthService.Instance.Session is null) return null;

        // Acquired after the null checks, so those early returns never hold the semaphore.
        await _semaphore.WaitAsync();

        try
        {
            await _spinnerServiceInstance.Engage();

            if (!string.IsNullOrEmpty(_jobDataService.Data.FolderId))
            {
                var apiResult = await _httpServiceInstance.GetAsync<JobBoardDto>(
                    "jobboard/folder/{folderid}".Replace("{folderid}",
                        _jobDataService.Data.FolderId));
                if (apiResult is not null)
                {
                    CurrentJobBoardStatus = _mapper.Map<JobBoardModel>(apiResult);
                    _logger.LogInformation("Job board status loaded.");
                    return apiResult;
                }
            }

            _logger.LogInformation(
                "There is no Job Board Status defined for this Folder ID. The default Job Board status is set to None.");
            return new JobBoardDto
            {
                Status = JobBoardStatus.None
            };
        }
        finally
        {
            // The spinner is released first and the semaphore last, so the next waiting load
            // starts only after this one has fully finished.
            await _spinnerServiceInstance.Release();
            _semaphore.Release();
        }
    }
}
