/*
 * Loads and edits the task list for the job held in _jobData through the web service. RefreshTasks
 * first resolves the job id from the dealer code and job number, then fetches that job's tasks,
 * drops those with no target, and binds them through a collection view. Creating and editing open
 * a TaskEditViewModel dialog and send a POST or PUT, deleting asks for confirmation and sends a
 * DELETE, and ticking the checkbox sets the completion fields and sends a PUT. Each successful
 * change reloads the whole list through RefreshTasks, which is also the only place _jobId is set.
 * Every SpinnerService.Engage is paired with a Release in a finally block.
 */
using BraleRa.Wpf.Infrastructure.Base;
using BraleRa.Wpf.Model;
using BraleRa.Wpf.Model.API;
using BraleRa.Wpf.Services;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace BraleRa.Wpf.ViewModel
{
    public class TasksViewModel : BaseViewModel
    {
        /// <summary>
        /// Supplies the dealer code and job number; it stays null when the parameterless
        /// constructor is used.
        /// </summary>
        private readonly JobDataViewModel _jobData;
        private string _editedDescription;
        private ObservableCollection<TaskDto> _taskList;
        /// <summary>
        /// Set only by RefreshTasks and null until it first runs; CreateTask copies it into each
        /// new task as JobLogicalId.
        /// </summary>
        private Guid? _jobId;
        private ICollectionView _tasksView;
        private TaskDto _selectedTask;

        public TasksViewModel(JobDataViewModel jobData)
        {
            this._jobData = jobData;
            CreateTaskCommand = new RelayCommand(CreateTask);
            GetTaskListInitiallyCommand = new RelayCommand(GetTaskListInitially);
            RefreshTaskListCommand = new RelayCommand(RefreshTasks);
            DeleteTaskCommand = new RelayCommand(DeleteTask);
            EditTaskCommand = new RelayCommand(EditTask);
            UpdateTaskCommand = new RelayCommand(UpdateCompletedTask);
        }

        /// <summary>
        /// Leaves every command and _jobData null.
        /// </summary>
        public TasksViewModel()
        {
        }

        public ICommand EditTaskCommand { get; }

        public ICommand RefreshTaskListCommand { get; }

        public ICommand GetTaskListInitiallyCommand { get; }

        public ICommand CreateTaskCommand { get; }

        public ICommand DeleteTaskCommand { get; }

        public ICommand UpdateTaskCommand { get; }

        public ObservableCollection<TaskDto> TaskList
        {
            get => _taskList;
            // Raising SelectedTask and TasksView as well makes bindings on all three properties
            // re-read whenever the collection is replaced.
            set
            {
                SetProperty(ref _taskList, value);
                OnPropertyChanged(nameof(SelectedTask));
                OnPropertyChanged(nameof(TasksView));
            }
        }

        public ICollectionView TasksView
        {
            get => _tasksView;
            set
            {
                SetProperty(ref _tasksView, value);
                OnPropertyChanged(nameof(TaskList));
                OnPropertyChanged(nameof(SelectedTask));
            }
        }

        public TaskDto SelectedTask
        {
            get => _selectedTask;
            set
            {
                SetProperty(ref _selectedTask, value);
                OnPropertyChanged(nameof(TaskList));
                OnPropertyChanged(nameof(TasksView));
            }
        }

        private void RefreshTasksDataGridSource()
        {
            // Each load assigns a new collection, so the default view has to be fetched again for
            // that instance; otherwise the grid would stay bound to the old list.
            TasksView = CollectionViewSource.GetDefaultView(TaskList);
            TasksView.Refresh();
        }

        private async void GetTaskListInitially()
        {
            // Runs only once: a non-null TaskList means the tasks were already loaded, and nothing
            // loads while there is no job number.
            if (TaskList == null)
            {
                if (_jobData.Data?.JobNumber != null)
                {
                    Serilog.Log.Information("Tasks initially loading.");

                    // When no valid session exists, this returns as soon as the login dialog is
                    // shown, and RefreshTasks runs later, after the login, so TaskList can still
                    // be null here; the null-conditional on Refresh covers that case.
                    await AuthService.ContinueIfLoggedIn(RefreshTasks);

                    TasksView = CollectionViewSource.GetDefaultView(TaskList);
                    TasksView?.Refresh();
                }
            }
        }

        private async Task RefreshTasks()
        {
            try
            {
                SpinnerService.Engage();

                // Placeholders are filled with string.Replace, so dealer code "D1" and number "42"
                // give "job-id?dealerCode=D1&number=42".
                _jobId = await HttpService.Get<Guid?>("job-id?dealerCode={dealerCode}&number={number}"
                        .Replace("{dealerCode}", _jobData.Data?.DealerCode)
                        .Replace("{number}", _jobData.Data?.JobNumber));

                if (_jobId.HasValue)
                {
                    TaskList = await HttpService.Get<ObservableCollection<TaskDto>>("tasks?jobId={jobId}".Replace("{jobId}", _jobId.ToString()))
                        ?? new ObservableCollection<TaskDto>();

                    // ToList takes a snapshot so that removing items does not change the sequence
                    // being enumerated. Tasks with no TargetLogicalId are dropped, so only
                    // assigned tasks are shown.
                    foreach (TaskDto task in TaskList.Where(task => task.TargetLogicalId == null).ToList())
                    {
                        TaskList.Remove(task);
                    }

                    RefreshTasksDataGridSource();

                    Serilog.Log.Information("Tasks refreshed.");
                    // Returning here skips the error below, and the finally block still releases
                    // the spinner.
                    return;
                }

                NotificationService.ShowError("Failed to retrieve Job ID. Refresh task canceled.");
                Serilog.Log.Error("Failed to retrieve Job ID. Refresh task canceled.");
            }
            finally
            {
                SpinnerService.Release();
            }
        }

        private void CreateTask()
        {
            // Only _jobData is checked, and _jobId is not.
            if (_jobData == null)
            {
                NotificationService.ShowError("Failed to retrieve Job ID. Task creation disabled.");
                Serilog.Log.Error("Failed to retrieve Job ID. Refresh task canceled.");

                return;
            }

            // A new task starts dated today, and People falls back to an empty collection when no
            // employee list came with the login.
            var vm = new TaskEditViewModel
            {
                Task = new TaskDto
                {
                    CreateDate = DateTime.Today
                },
                People =AuthService.Instance.Employees ?? []
            };

            DialogService.ShowDialog(
                vm,
                null,
                "New task",
                async dialogResult =>
                {
                    // Any result other than "OK" discards the dialog's input. Empty content shows
                    // an error and returns without sending anything.
                    if (dialogResult == "OK")
                    {
                        if (string.IsNullOrEmpty(vm.Task.Content))
                        {
                            NotificationService.ShowError("Content is required.");
                            Serilog.Log.Error("Content is required.");

                            return;
                        }

                        try
                        {
                            SpinnerService.Engage();

                            vm.Task.JobLogicalId = _jobId;
                            vm.Task.JobNumber = _jobData.JobNumber;
                            // With no assignee these stay null, and RefreshTasks then filters such
                            // a task out of the list.
                            vm.Task.TargetLogicalId = vm.AssignedTo?.Id;
                            vm.Task.TargetFullName = vm.AssignedTo?.FullName;

                            // A non-null response counts as success. A null response shows no
                            // message and does not reload.
                            if (await HttpService.Post<TaskDto>("task", vm.Task) != null)
                            {
                                NotificationService.ShowMessage("Task created successfully.");
                                Serilog.Log.Information("Task created successfully.");

                                await RefreshTasks();
                            }
                        }
                        finally
                        {
                            SpinnerService.Release();
                        }
                    }
                });
        }

        /// <summary>
        /// Shared by EditTask and UpdateCompletedTask. It returns false when the argument is not a
        /// TaskDto or _jobData is null. The dialog works on the object returned by ShallowCopy
        /// rather than the listed item. AssignedTo is matched by Id in the employee list and is
        /// null when no employee matches.
        /// </summary>
        private bool GetViewModelUpdateEditTask(object objectTask, out TaskEditViewModel viewModel)
        {
            if (objectTask is not TaskDto task)
            {
                viewModel = null;
                return false;
            }

            if (_jobData == null)
            {
                NotificationService.ShowError("Failed to retrieve Job ID. Task creation disabled.");
                Serilog.Log.Error("Failed to retrieve Job ID. Task creation disabled.");

                viewModel = null;
                return false;
            }

            var taskCopy = task.ShallowCopy();
            var employees = AuthService.Instance.Employees ?? [];

            viewModel = new TaskEditViewModel
            {
                Task = taskCopy,
                People = employees,
                AssignedTo = task.TargetLogicalId.HasValue
                ? employees.FirstOrDefault(x => x.Id == task.TargetLogicalId.Value)
                : null
            };

            return true;
        }

        /// <summary>
        /// Receives the CheckBox as its command parameter. It writes Completed and CompletedDate
        /// onto the matching item in TaskList: checked sets the current UTC time, and unchecked
        /// clears the date. It then sends that item with a PUT.
        /// </summary>
        private async void UpdateCompletedTask(object objectCompletedCheckBox)
        {
            var clickedTask = (objectCompletedCheckBox as CheckBox)?.DataContext as TaskDto ?? SelectedTask;
            if (clickedTask == null)
            {
                return;
            }

            if (TaskList.FirstOrDefault(x => x.Id == clickedTask.Id) != null && objectCompletedCheckBox is CheckBox completedCheckBox)
            {
                if (completedCheckBox.IsChecked.Value)
                {
                    TaskList.FirstOrDefault(x => x.Id == clickedTask.Id).Completed = true;
                    TaskList.FirstOrDefault(x => x.Id == clickedTask.Id).CompletedDate = DateTime.UtcNow;
                }
                else
                {
                    TaskList.FirstOrDefault(x => x.Id == clickedTask.Id).Completed = false;
                    TaskList.FirstOrDefault(x => x.Id == clickedTask.Id).CompletedDate = null;
                }
            }

            // The copy is taken after the completion fields were changed, so the PUT carries the
            // new state.
            if (!GetViewModelUpdateEditTask(TaskList.FirstOrDefault(x => x.Id == clickedTask.Id), out TaskEditViewModel viewModel))
            {
                return;
            }

            try
            {
                // No spinner is shown here. Exceptions are caught below and shown as a
                // notification with the exception message.
                TaskDto response = await HttpService.Put<TaskDto>("task/{id}".Replace("{id}", viewModel.Task.Id.ToString()), viewModel.Task);

                if (response != null)
                {
                    await RefreshTasks();

                    Serilog.Log.Information("Task completed successfully.");
                }
            }
            catch (Exception ex)
            {
                NotificationService.ShowError("Failed to update task - " + ex.Message + ".");
                Serilog.Log.Error(ex, "Failed to update task - " + ex.Message + ".");
            }
        }

        /// <summary>
        /// Takes the row's task from the view as its command parameter.
        /// </summary>
        public void EditTask(object obj)
        {
            if (!GetViewModelUpdateEditTask(obj, out TaskEditViewModel vm))
            {
                return;
            }

            DialogService.ShowDialog(
                vm,
                null,
                "Edit task",
                async dialogResult =>
                {
                    if (dialogResult == "OK")
                    {
                        if (string.IsNullOrEmpty(vm.Task.Content))
                        {
                            NotificationService.ShowError("Content is required.");
                            Serilog.Log.Error("Content is required.");

                            return;
                        }

                        try
                        {
                            SpinnerService.Engage();

                            // A null response reopens the edit dialog through RestoreDialog, and
                            // vm still holds what was entered.
                            if (await HttpService.Put<TaskDto>("task/{id}".Replace("{id}", vm.Task.Id.ToString()), vm.Task) != null)
                            {
                                NotificationService.ShowMessage("Task updated successfully.");
                                Serilog.Log.Information("Task updated successfully.");

                                await RefreshTasks();
                            }
                            else
                            {
                                DialogService.RestoreDialog();
                            }
                        }
                        finally
                        {
                            SpinnerService.Release();
                        }
                    }
                });
        }

        private void DeleteTask(object obj)
        {
            // The task is captured before the confirmation dialog, and its Id is read only after
            // "Yes".
            var task = obj as TaskDto;

            // "No" is the default button.
            DialogService.ShowDialog(
                "Are you sure you want to delete this task?",
                [
                    new DialogButton("Yes", "Yes"),
                    new DialogButton("No", "No", isDefault: true)
                ],
                "Confirm task delete",
                async dialogResult =>
                {
                    if (dialogResult == "Yes")
                    {
                        try
                        {
                            SpinnerService.Engage();

                            // Delete returns a bool. False shows an error and leaves the list as
                            // it is.
                            if (await HttpService.Delete("task/{id}".Replace("{id}", task.Id.ToString())))
                            {
                                NotificationService.ShowMessage("Task deleted successfully.");
                                Serilog.Log.Information("Task deleted successfully.");

                                await RefreshTasks();
                            }
                            else
                            {
                                NotificationService.ShowError("Failed to delete task.");
                                Serilog.Log.Information("Failed to delete task.");
                            }
                        }
                        finally
                        {
                            SpinnerService.Release();
                        }
                    }
                });
        }
    }
}
