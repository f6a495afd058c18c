/*
 * Backs a task list for the current job. GetDataAsync fetches the job's tasks over HTTP, maps the
 * DTOs into an ObservableCollection of TaskModel through AutoMapper, and exposes that collection
 * together with its default collection view for binding. Create and edit open the "TaskEditView"
 * dialog and read the result back from the same parameters object. Completion changes are sent
 * with PUT, and deletes with DELETE after a confirmation. Network work is bracketed by spinner
 * Engage and Release calls keyed by the calling method's name. TaskList stays null until either a
 * load or a create assigns it.
 */
using AutoMapper;
using BraleRa.Wpf.Infrastructure;
using BraleRa.Wpf.Infrastructure.Base;
using BraleRa.Wpf.Model;
using BraleRa.Wpf.Services;
using BraleRa.Wpf.Services.PrismDialogService;
using ALTENOR.Common.Dto;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace BraleRa.Wpf.ViewModels
{
    public class TasksViewModel : BaseViewModel
    {
        private readonly IDialogService _dialogService;
        private readonly INotificationService _notificationServiceInstance;
        private readonly IHttpService _httpServiceInstance;
        private readonly ISpinnerService _spinnerServiceInstance;
        private readonly IJobDataService _jobDataService;
        private readonly IMapper _mapper;
        private readonly ILogger<TasksViewModel> _logger;
        /// <summary>
        /// Null until GetDataAsync or CreateTask assigns a collection; UpdateTaskInList relies on
        /// it being set.
        /// </summary>
        private ObservableCollection<TaskModel>? _taskList;
        /// <summary>
        /// Always the default view of the current _taskList, reassigned by
        /// RefreshTasksDataGridSource whenever the list is replaced.
        /// </summary>
        private ICollectionView? _tasksView;
        private TaskModel? _selectedTask;

        public TasksViewModel(
            INotificationService notificationServiceInstance,
            IJobDataService jobDataService,
            IHttpService httpServiceInstance,
            ISpinnerService spinnerServiceInstance,
            ILogger<TasksViewModel> logger,
            IDialogService dialogService,
            IMapper mapper)
        {
            _notificationServiceInstance = notificationServiceInstance;
            _jobDataService = jobDataService;
            _httpServiceInstance = httpServiceInstance;
            _spinnerServiceInstance = spinnerServiceInstance;
            _logger = logger;
            _dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
            _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));

            // The generic commands pass the command parameter through as object, and each handler
            // checks or casts it to TaskModel itself.
            CreateTaskCommand = new AsyncDelegateCommand(CreateTask);
            RefreshTaskListCommand = new AsyncDelegateCommand(GetDataAsync);
            DeleteTaskCommand = new AsyncDelegateCommand<object?>(DeleteTask);
            EditTaskCommand = new AsyncDelegateCommand<object?>(EditTaskAsync);
            UpdateTaskCommand = new AsyncDelegateCommand<object?>(UpdateCompletedTask);
        }
        #region Commands
        public ICommand EditTaskCommand { get; }
        public ICommand RefreshTaskListCommand { get; }
        public ICommand CreateTaskCommand { get; }
        public ICommand DeleteTaskCommand { get; }
        public ICommand UpdateTaskCommand { get; }
        #endregion


        public ObservableCollection<TaskModel>? TaskList
        {
            get => _taskList;
            set
            {
                // SetProperty notifies for this property; the two extra notifications make
                // bindings re-read the other two as well. All three setters follow this pattern,
                // so setting any one of them refreshes all three bindings.
                SetProperty(ref _taskList, value);
                RaisePropertyChanged(nameof(SelectedTask));
                RaisePropertyChanged(nameof(TasksView));
            }
        }
        public ICollectionView? TasksView
        {
            get => _tasksView;
            set
            {
                SetProperty(ref _tasksView, value);
                RaisePropertyChanged(nameof(TaskList));
                RaisePropertyChanged(nameof(SelectedTask));
            }
        }
        public TaskModel? SelectedTask
        {
            get => _selectedTask;
            set
            {
                SetProperty(ref _selectedTask, value);
                RaisePropertyChanged(nameof(TaskList));
                RaisePropertyChanged(nameof(TasksView));
            }
        }

        private void RefreshTasksDataGridSource()
        {
            // GetDefaultView returns the view WPF keeps for this particular collection instance,
            // so it has to be fetched again after TaskList is replaced by a new collection.
            TasksView = CollectionViewSource.GetDefaultView(TaskList);
            // Refresh makes the view re-read its items, which matters after UpdateTaskInList
            // changes fields on items already in the list.
            TasksView.Refresh();
        }

        public async Task GetDataAsync()
        {
            try
            {
                // The matching Release is in finally, so the spinner is freed on the early return
                // below and when an exception is rethrown.
                await _spinnerServiceInstance.Engage(nameof(GetDataAsync));

                if (_jobDataService.JobLogicalId == null)
                {
                    await _dialogService.ShowErrorDialogAsync("Failed to retrieve Job ID. Refresh task canceled.");
                    _logger.LogError("Failed to retrieve Job ID. Refresh task canceled.");
                    return;
                }

                // The job id's string form replaces the {jobId} placeholder, so an id that prints
                // as 42 requests tasks?jobId=42.
                var tasks = await _httpServiceInstance.GetAsync<IList<TaskDto>>("tasks?jobId={jobId}".Replace("{jobId}", _jobDataService.JobLogicalId.Value.ToString()));
                // The task list is refreshed from the results of the previous http call. The new data overwrites the entire list.
                TaskList = _mapper.Map<ObservableCollection<TaskModel>>(tasks);

                // TaskList has just been replaced, so the view must be rebuilt for the grid to
                // show the new collection.
                RefreshTasksDataGridSource();

                _logger.LogInformation("Tasks refreshed.");
            }
            catch (Exception) { throw; }
            finally
            {
                await _spinnerServiceInstance.Release(nameof(GetDataAsync));
            }


        }

        /// <summary>
        /// This method checks Data rather than JobLogicalId before opening the dialog.
        /// </summary>
        private async Task CreateTask()
        {
            // If the Job Id could not be retrived, don't let a task be created with an empty jobId.
            if (_jobDataService.Data == null)
            {
                await _dialogService.ShowErrorDialogAsync("Failed to retrieve Job ID. Task creation disabled.");
                _logger.LogError("Failed to retrieve Job ID. Refresh task canceled.");
                return;
            }

            // The dialog receives this parameters object, and it is read back under the same key
            // after the dialog closes, so the task added is whatever sits under "CurrentTask" at
            // that point.
            var dialogParameters = new DialogParameters
            {
                { "CurrentTask", new TaskModel { CreateDate = DateTime.UtcNow } }
            };

            var result = await _dialogService.ShowDialogAsync("TaskEditView", dialogParameters);
            // Cancelling, or any result other than OK, ends the method silently.
            if (result == null || result.Result != ButtonResult.OK) return;
            if (!dialogParameters.TryGetValue<TaskModel>("CurrentTask", out var newTask)) return;

            // Add new task to list.
            if (newTask != null)
            {
                // TaskList is null until GetDataAsync has completed once, so an empty list is
                // started here; the new task is only added locally and nothing here sends it to
                // the service.
                if (TaskList == null)
                {
                    TaskList = new ObservableCollection<TaskModel>();
                    RefreshTasksDataGridSource();
                }
                TaskList.Add(newTask);
            }

            await _notificationServiceInstance.ShowMessageAsync("Task created successfully.");

            _logger.LogInformation("Task created successfully.");

        }

        /// <summary>
        /// Matches the item by Id and copies nine fields onto the existing instance instead of
        /// swapping it out, so the row and the selection keep the same object. An unknown Id
        /// changes nothing, and TaskList must not be null at this point.
        /// </summary>
        private void UpdateTaskInList(TaskModel? updatedTask)
        {
            if (updatedTask == null)
            {
                return;
            }

            // Find the corresponding TaskModel in the list and update it
            var taskToUpdate = TaskList!.FirstOrDefault(t => t.Id == updatedTask.Id);
            if (taskToUpdate != null)
            {
                taskToUpdate.Completed = updatedTask.Completed;
                taskToUpdate.CompletedDate = updatedTask.CompletedDate;
                taskToUpdate.Content = updatedTask.Content;
                taskToUpdate.DueDate = updatedTask.DueDate;
                taskToUpdate.TargetLogicalId = updatedTask.TargetLogicalId;
                taskToUpdate.TargetFullName = updatedTask.TargetFullName;
                taskToUpdate.JobLogicalId = updatedTask.JobLogicalId;
                taskToUpdate.JobNumber = updatedTask.JobNumber;
                taskToUpdate.CreateDate = updatedTask.CreateDate;

                RaisePropertyChanged(nameof(TaskList));
            }
        }

        /// <summary>
        /// Only a TaskModel parameter is handled; any other value skips the request, although the
        /// spinner is still engaged and released.
        /// </summary>
        private async Task UpdateCompletedTask(object? taskDto)
        {
            try
            {
                await _spinnerServiceInstance.Engage(nameof(UpdateCompletedTask));

                if (taskDto is TaskModel taskModel)
                {
                    // Completed is read as already set, so its current value drives CompletedDate:
                    // true stamps the current UTC time and false clears the date.
                    taskModel.CompletedDate = taskModel.Completed ? DateTime.UtcNow : null;
                    // The server's returned TaskDto, not the local model, is mapped back and
                    // written into the list. A null response leaves the list untouched.
                    var task = await _httpServiceInstance.PutAsync<TaskDto>("task/{id}".Replace("{id}", taskModel.Id.ToString()), taskModel.Instance());

                    if (task != null)
                    {
                        UpdateTaskInList(_mapper.Map<TaskModel>(task));
                        RefreshTasksDataGridSource();

                        _logger.LogInformation("Task completed successfully.");
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike GetDataAsync and DeleteTask, which rethrow, this method reports the
                // failure in a dialog and in the log and does not rethrow.
                await _dialogService.ShowErrorDialogAsync("Failed to update task - " + ex.Message + ".", ex);
                _logger.LogError(ex, "Failed to update task - " + ex.Message + ".");
            }
            finally
            {
                await _spinnerServiceInstance.Release(nameof(UpdateCompletedTask));
            }

        }


        /// <summary>
        /// Guarded by the same Data check as CreateTask. The dialog gets currentTask.Instance()
        /// under "CurrentTask", and on OK the value read back is applied to the list item with the
        /// same Id.
        /// </summary>
        public async Task EditTaskAsync(object? obj)
        {
            if (_jobDataService.Data == null)
            {
                await _dialogService.ShowErrorDialogAsync("Failed to retrieve Job ID. Task creation disabled.");
                _logger.LogError("Failed to retrieve Job ID. Refresh task canceled.");
                return;
            }

            if (obj is TaskModel currentTask)
            {
                var dialogParameters = new DialogParameters
                {
                    { "CurrentTask", currentTask.Instance() }
                };

                // Show the dialog and pass the data.
                var result = await _dialogService.ShowDialogAsync("TaskEditView", dialogParameters);
                if (result == null || result.Result != ButtonResult.OK) return;
                if (!dialogParameters.TryGetValue<TaskModel>("CurrentTask", out var updatedTask)) return;

                UpdateTaskInList(updatedTask);
                await _notificationServiceInstance.ShowMessageAsync("Task updated successfully.");

                _logger.LogInformation("Task updated successfully.");

                // The reload replaces TaskList with freshly mapped instances, so after it finishes
                // the grid shows the server's data rather than the local update made above.
                await GetDataAsync();
            }

        }

        /// <summary>
        /// A parameter that is not a TaskModel leaves targetTaskModel null. The id then becomes
        /// null, and Replace with null removes the placeholder entirely, which yields "task/".
        /// </summary>
        private async Task DeleteTask(object? obj)
        {

            var targetTaskModel = obj as TaskModel;

            // The confirmation is shown before the spinner is engaged, so no spinner appears while
            // the user decides.
            var confirmationResult = await _dialogService.ShowConfirmDialogAsync(new ConfirmDialogParameters
            (
                     title: "Confirm task delete",
                     message: "Are you sure you want to delete this task?",
                     buttons:
                     [
                         new DialogButtonOption(ButtonIDs.YES, ButtonResult.Yes),
                         new DialogButtonOption(ButtonIDs.NO, ButtonResult.No)
                     ]
             ));
            // Any answer other than Yes, including closing the dialog, cancels the delete.
            if (confirmationResult.Result != ButtonResult.Yes) return;

            try
            {
                await _spinnerServiceInstance.Engage(nameof(DeleteTask));

                var response = await _httpServiceInstance.DeleteAsync("task/{id}".Replace("{id}", targetTaskModel?.Id.ToString()));

                if (response)
                {
                    await _notificationServiceInstance.ShowMessageAsync("Task deleted successfully.");
                    _logger.LogInformation("Task deleted successfully.");
                    // GetDataAsync engages its own spinner key while this method's key is still
                    // held; the finally block below releases this one.
                    await GetDataAsync();
                    return;
                }
                {
                    // This is reached only when the response is false, because the success branch
                    // returns; the braces here form a plain block, not an else.
                    await _dialogService.ShowErrorDialogAsync("Failed to delete task.");
                    _logger.LogInformation("Failed to delete task.");
                }
            }
            catch (Exception) { throw; }
            finally
            {
                await _spinnerServiceInstance.Release(nameof(DeleteTask));
            }




        }
    }
}
