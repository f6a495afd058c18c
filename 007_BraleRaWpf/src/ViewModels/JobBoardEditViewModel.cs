/*
 * A dialog view model that edits one job board record in place. `OnDialogOpened` takes the model
 * and a status category from the dialog parameters. It seeds the due dates, the people list, the
 * status list and the selected status description from them. The property setters then write each
 * change straight into that model instance. Saving PUTs the model to the `jobboard/{id}` endpoint
 * and closes with OK, handing the same instance back. Closing cancels. The setters dereference
 * `JobBoardEdit` with `!`, so the dialog must be opened with a model first.
 */
using BraleRa.Wpf.Infrastructure.Base;
using BraleRa.Wpf.Model;
using BraleRa.Wpf.Services;
using BraleRa.Wpf.Services.PrismDialogService;
using BraleRa.Wpf.ViewModels.Bases;
using ALTENOR.Common.Dto;
using ALTENOR.Common.Enums;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Dialogs;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;


namespace BraleRa.Wpf.ViewModels;
public class JobBoardEditViewModel : DialogViewModelBase
{
    /// <summary>
    /// The model instance received in the dialog parameters. Setters mutate it directly rather than
    /// a copy.
    /// </summary>
    private JobBoardModel? _jobBoardEdit;
    private ObservableCollection<JobBoardStatus>? _jobBoardStatuses;
    private ObservableCollection<PersonDto>? _people;
    private DateTime? _statusDue;
    private DateTime? _projectDue;
    /// <summary>
    /// Description strings for the category given on open, replaced each time `FilterStatuses`
    /// runs.
    /// </summary>
    private IEnumerable<string>? _filteredStatuses;
    private string? _selectedStatusDescription;

    private readonly IHttpService _httpServiceInstance;
    private readonly INotificationService _notificationServiceInstance;
    private readonly ILogger<JobBoardEditViewModel> _logger;
    private readonly IDialogService _dialogService;

    public JobBoardEditViewModel(IHttpService httpServiceInstance,
        INotificationService notificationServiceInstance,
        ILogger<JobBoardEditViewModel> logger,
        IDialogService dialogService)
    {
        CloseCommand = new DelegateCommand(OnCloseExecute);
        SaveCommand = new AsyncDelegateCommand(OnSaveExecute);

        // Every dependency is required; a null one throws before the view model can be used.
        _httpServiceInstance = httpServiceInstance ?? throw new ArgumentNullException(nameof(httpServiceInstance));
        _notificationServiceInstance = notificationServiceInstance ?? throw new ArgumentNullException(nameof(notificationServiceInstance));
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
    }

    /// <summary>
    /// Job Board
    /// </summary>
    public JobBoardModel? JobBoardEdit { get => _jobBoardEdit; set => SetProperty(ref _jobBoardEdit, value); }

    public JobBoardEditViewModel(IHttpService httpService, JobBoardModel? jobBoard, JobBoardStatusCategory jobBoardStatusCategory)
    {

    }

    public override void OnDialogOpened(IDialogParameters parameters)
    {
        base.OnDialogOpened(parameters);

        // Both keys must be present. If either is missing, nothing is loaded and all the
        // properties stay null.
        if (parameters.TryGetValue("JobBoardModel", out JobBoardModel? jobBoard)
            && parameters.TryGetValue("CategoryStatus", out JobBoardStatusCategory categoryStatus))
        {
            // `TryGetValue` can succeed with a null value, so a null model still throws here.
            JobBoardEdit = jobBoard ?? throw new ArgumentNullException(nameof(jobBoard));
            _projectDue = jobBoard.ProjectDue;
            _statusDue = jobBoard.StatusDue;
            _people = AuthService.Instance?.Employees ?? [];
            RaisePropertyChanged(nameof(ProjectDue));
            RaisePropertyChanged(nameof(StatusDue));
            RaisePropertyChanged(nameof(People));
            JobBoardStatuses = new ObservableCollection<JobBoardStatus>(Enum.GetValues(typeof(JobBoardStatus)).Cast<JobBoardStatus>());
            FilterStatuses(categoryStatus);
            // Builds the category name and status description joined by a space. On first open the
            // backing field is null, so the setter leaves `StatusEntered` alone. It still
            // re-derives `Status` from this string and may clear `AssignedTo`.
            SelectedStatusDescription = $"{JobBoardModel.FormatCategoryName(JobBoardModel.GetCategory(JobBoardEdit.Status).ToString())} {JobBoardModel.GetStatusDescription(JobBoardEdit.Status)}";
        }
    }

    #region Properties

    /// <summary>
    /// Job Board Status Description.
    /// </summary>
    public string? SelectedStatusDescription
    {
        get => _selectedStatusDescription;
        set
        {
            // This must be computed before `SetProperty`, which overwrites the field. A null
            // previous value marks the initial load, not a user change.
            bool statusChanged = _selectedStatusDescription != null && _selectedStatusDescription != value;

            if (SetProperty(ref _selectedStatusDescription, value))
            {
                // Turns the chosen description string back into the enum value stored on the
                // model.
                JobBoardEdit!.Status = JobBoardModel.GetStatusFromDescription(value);
                if (statusChanged)
                {
                    // Records when the record entered its new status, in UTC, only for a real
                    // change after the initial load.
                    JobBoardEdit.StatusEntered = DateTime.UtcNow;
                }

                if (JobBoardEdit.Status == JobBoardStatus.InDrafting ||
                    JobBoardEdit.Status == JobBoardStatus.InDesign ||
                    JobBoardEdit.Status == JobBoardStatus.InDetailing)
                {
                    // Entering drafting, design or detailing removes any assignee from the record.
                    JobBoardEdit.AssignedTo = null;
                }

                // Notifies for the whole model so bindings to its nested properties, such as
                // `Status` and `AssignedTo`, refresh.
                base.RaisePropertyChanged(nameof(JobBoardEdit));
            }
        }
    }

    /// <summary>
    /// Filtered Job Board statuses
    /// </summary>
    public IEnumerable<string>? FilteredStatuses
    {
        get => _filteredStatuses;
        private set => SetProperty(ref _filteredStatuses, value);
    }

    /// <summary>
    /// Filter all available job board statuses
    /// </summary>
    /// <param name="jobBoardStatusCategory"></param>
    private void FilterStatuses(JobBoardStatusCategory jobBoardStatusCategory)
    {
        FilteredStatuses = JobBoardModel.GetStatusesWithDescriptionsByCategory(jobBoardStatusCategory);
    }

    /// <summary>
    /// Project Due Date.
    /// </summary>
    public DateTime? ProjectDue
    {
        get => _projectDue;
        set
        {
            if (SetProperty(ref _projectDue, value))
            {
                // Writes through so the value is part of the object sent on save.
                JobBoardEdit!.ProjectDue = value;
            }
        }
    }

    /// <summary>
    /// Project Status Due Date.
    /// </summary>
    public DateTime? StatusDue
    {
        get => _statusDue;
        set
        {
            if (SetProperty(ref _statusDue, value))
            {
                JobBoardEdit!.StatusDue = value;
            }
        }
    }

    /// <summary>
    /// List of Job Board Status types.
    /// </summary>
    public ObservableCollection<JobBoardStatus>? JobBoardStatuses { get => _jobBoardStatuses; set => SetProperty(ref _jobBoardStatuses, value); }

    /// <summary>
    /// List of People.
    /// </summary>
    public ObservableCollection<PersonDto>? People { get => _people; set => SetProperty(ref _people, value); }

    #endregion

    #region Commands

    public ICommand CloseCommand { get; }

    public ICommand SaveCommand { get; }

    #endregion

    /// <summary>
    /// Gets the title of the dialog.
    /// </summary>
    protected override string DefaultTitle => "Edit Job Board";
    /// <summary>
    /// Marks the view model busy for the whole request; `finally` clears the flag on success, on a
    /// null result and on an exception.
    /// </summary>
    private async Task OnSaveExecute()
    {
        try
        {
            IsBusy = true;

            // Substitutes the record's `Id` into the route and sends the whole edited model. A
            // null result leaves the dialog open with no message.
            var result = await _httpServiceInstance.PutAsync<JobBoardDto?>("jobboard/{id}".Replace("{id}", JobBoardEdit!.Id.ToString()), JobBoardEdit);
            if (result is not null)
            {
                await _notificationServiceInstance.ShowMessageAsync($"Job Board record updated successfully.");

                _logger?.LogInformation($"Job board updated record successfully.");
                // Returns the edited instance under the same key it arrived with, so the caller
                // can read it back.
                var parameter = new DialogParameters { { "JobBoardModel", JobBoardEdit } };
                var dialogResult = new DialogResult { Result = ButtonResult.OK, Parameters = parameter };
                RequestClose.Invoke(dialogResult);
            }
        }
        catch (Exception ex)
        {
            // On any exception the dialog stays open, and the error message is both shown and
            // logged.
            _dialogService?.ShowErrorDialogAsync($"Failed to update Job Board - {ex.Message}.");
            _logger?.LogError(ex, $"Failed to update Job Board - {ex.Message}.");
        }
        finally
        {
            IsBusy = false;
        }
    }

    private void OnCloseExecute()
    {
        // Closes without parameters. Changes the setters already made to the passed-in model stay
        // on that instance.
        RequestClose.Invoke(ButtonResult.Cancel);
    }
}
