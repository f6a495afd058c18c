/*
 * Drives a dialog that creates or edits a task of the current job. OnDialogOpened takes the task
 * passed as "CurrentTask" and copies its content, due date and assignee into the editable
 * properties, whose setters write later edits back into that same TaskModel. Saving fills in the
 * job and assignee fields, then posts when the task has no Id yet and puts otherwise. The dialog
 * closes with OK only when the service returns a task, while Close cancels it.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Windows.Input;
using ALTENOR.Common.Dto;
using BraleRa.Wpf.Model;
using BraleRa.Wpf.Services;
using BraleRa.Wpf.ViewModels.Bases;
using Prism.Commands;
using Prism.Dialogs;
using Microsoft.Extensions.Logging;

namespace BraleRa.Wpf.ViewModels;

public class TaskEditViewModel : DialogViewModelBase
{
    #region Constructors ================================================================================================

    public TaskEditViewModel(INotificationService notificationService,
        IJobDataService jobDataService,
        IHttpService httpService,
        ILogger<TaskEditViewModel> logger)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _jobDataService = jobDataService ?? throw new ArgumentNullException(nameof(jobDataService));
        _httpServiceInstance = httpService ?? throw new ArgumentNullException(nameof(httpService));
        _notificationService = notificationService ?? throw new ArgumentNullException(nameof(notificationService));

        CloseCommand = new DelegateCommand(OnCloseExecute);
        SaveCommand = new AsyncDelegateCommand(OnSaveExecute);
    }

    #endregion

    #region Public Properties ===========================================================================================

    /// <summary>
    ///     Backing variable holding the TaskModel.
    /// </summary>
    private TaskModel _taskEdit = new();

    /// <summary>
    /// Placeholder assignee until a task is opened; OnDialogOpened replaces it with the matching
    /// employee or with null.
    /// </summary>
    private PersonDto _assignedTo = new();

    /// <summary>
    ///     Get or set the TaskModel.
    /// </summary>
    public TaskModel TaskEdit
    {
        get => _taskEdit;
        // Replacing the task here raises no change notification and does not refresh Content,
        // DueDate or AssignedTo.
        set => _taskEdit = value;
    }

    #endregion
    
    #region Commands ====================================================================================================

    public ICommand CloseCommand { get; }
    
    public ICommand SaveCommand { get; }

    #endregion

    #region Private Methods =============================================================================================

    private async Task OnSaveExecute()
    {
        try
        {
            IsBusy = true;
            // Job fields are read from the job data service at save time. If Data is null, this
            // line throws, and the catch logs the error and shows a message.
            TaskEdit.JobLogicalId = _jobDataService.JobLogicalId;
            TaskEdit.JobNumber = _jobDataService.Data.JobNumber;
            // Assignee id and name come from AssignedTo, so a null selection clears both.
            TaskEdit.TargetLogicalId = AssignedTo?.LogicalId;
            TaskEdit.TargetFullName = AssignedTo?.FullName;

            TaskDto result;
            // An empty Id means the task has never been saved, so it is created. The returned Id
            // is stored, so a second save updates the task instead of creating another; a null
            // result leaves the Id empty.
            if (TaskEdit.Id == Guid.Empty)
            {
                result = await _httpServiceInstance.PostAsync<TaskDto>($"task", TaskEdit);
                TaskEdit.Id = result?.Id ?? Guid.Empty;
            }
            else
            {
                // Builds the route by putting the task Id in place of the placeholder, giving
                // "task/" followed by the Id.
                result =
                    await _httpServiceInstance.PutAsync<TaskDto>($"task/{{id}}".Replace("{id}", TaskEdit.Id.ToString()),
                        TaskEdit);
            }

            // A null result leaves the dialog open and shows no message.
            if (result is not null)
            {
                RequestClose.Invoke(ButtonResult.OK);
            }

        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error in saving task.");
            await _notificationService.ShowMessageAsync("c");
        }
        finally
        {
            // The busy flag is cleared on success, on a null result and on an exception.
            IsBusy = false;
        }
    }

    private void OnCloseExecute()
    {
        RequestClose.Invoke(ButtonResult.Cancel);
    }

    #endregion

    #region IDialogAware Interface Implementation

    public override void OnDialogOpened(IDialogParameters parameters)
    {
        base.OnDialogOpened(parameters);

        // The fields are assigned directly so the setters do not write back into the task; change
        // notifications are raised after, because the view is already bound. The employee list is
        // loaded only when a task is passed in.
        if (parameters.TryGetValue("CurrentTask", out TaskModel? task) && task is not null)
        {
            _taskEdit = task;
            _content = _taskEdit.Content;
            _dueDate = _taskEdit.DueDate;
            _people = AuthService.Instance.Employees ??
                      new ObservableCollection<PersonDto>();
            // The assignee is matched by full name: the first employee with that name is chosen,
            // and no match gives null.
            _assignedTo = _people.FirstOrDefault(p => p.FullName == _taskEdit.TargetFullName);
            RaisePropertyChanged(nameof(Content));
            RaisePropertyChanged(nameof(DueDate));
            RaisePropertyChanged(nameof(People));
            RaisePropertyChanged(nameof(AssignedTo));
        }
    }

    #endregion

    #region DataAnnotations

    private string? _content;

    /// <summary>
    /// Get or set the Content property.
    /// </summary>
    [Required(ErrorMessage = "Content is required.")]
    public string? Content
    {
        get => _content;
        set
        {
            // Only a real change is copied into the task.
            if (SetProperty(ref _content, value))
            {
                TaskEdit.Content = value;
            }
        }
    }

    private DateTime? _dueDate;

    /// <summary>
    /// Get or set the DueDate property.
    /// </summary>
    [Required(ErrorMessage = "Due Date is required.")]
    public DateTime? DueDate
    {
        get => _dueDate;
        set
        {
            if (SetProperty(ref _dueDate, value))
            {
                TaskEdit.DueDate = value;
            }
        }
    }

    /// <summary>
    /// Get or set the Assigned To Property.
    /// </summary>
    [Required(ErrorMessage = "Assigned To is required.")]
    public PersonDto? AssignedTo
    {
        get => _assignedTo;
        set
        {
            if (SetProperty(ref _assignedTo, value))
            {
                // Only the full name is written back; TargetLogicalId is taken from AssignedTo
                // when the task is saved.
                TaskEdit.TargetFullName = value?.FullName;
            }
        }
    }

    private ObservableCollection<PersonDto>? _people;

    public ObservableCollection<PersonDto>? People
    {
        get => _people;
        set => SetProperty(ref _people, value);
    }

    protected override string DefaultTitle => "New Task";

    #endregion

    #region Private Members =============================================================================================

    private readonly ILogger<TaskEditViewModel> _logger;
    private readonly INotificationService _notificationService;
    private readonly IHttpService _httpServiceInstance;
    private readonly IJobDataService _jobDataService;

    #endregion

}
