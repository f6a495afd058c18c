/*
 * Loads the job board from the server, splits it into three grids (estimating, detailing and
 * approval drawings) and handles the per-row commands those grids raise. GetDataAsync fetches
 * every job and caches it in _jobBoardAllJobs. SetData then filters that cached list into the
 * three collections, either by the signed-in employee or for everyone, and rebinds each grid's
 * sorted view. The my-jobs and all-jobs toggles re-filter the cache without calling the server
 * again. Edit, open and history actions arrive as commands carrying the clicked JobBoardModel; a
 * confirmed edit triggers a full refetch.
 */
using AutoMapper;
using BraleRa.Wpf.Infrastructure.Base;
using BraleRa.Wpf.Model;
using BraleRa.Wpf.Services;
using BraleRa.Wpf.Services.PrismDialogService;
using CaltaNia.Common.Extensions;
using ALTENOR.Common.Dto;
using ALTENOR.Common.Enums;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Dialogs;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Data;
using System.Windows.Input;

namespace BraleRa.Wpf.ViewModels
{
    public class JobBoardViewModel : BaseViewModel
    {
        #region Fields

        private readonly ISpinnerService _spinnerServiceInstance;
        private readonly INotificationService _notificationServiceInstance;
        private readonly IHttpService _httpServiceInstance;
        private readonly IDialogService _dialogService;
        private readonly ILogger _logger;
        private readonly IJobFolderSyncService _jobFolderSyncService;
        private readonly IJobOpeningService _jobOpeningService;
        private ObservableCollection<JobBoardModel> _jobBoardEstimating;
        private ObservableCollection<JobBoardModel> _jobBoardDetailing;
        private ObservableCollection<JobBoardModel> _jobBoardApprovalDrawings;
        private ICollectionView? _estimatingJobView;
        private ICollectionView? _detailingJobView;
        private ICollectionView? _approvalDrawingsView;

        /// <summary>
        /// Starts as true, so the first load after construction shows only jobs assigned to the
        /// current user.
        /// </summary>
        private bool _isViewingMyJobs = true;
        /// <summary>
        /// Holds the full mapped list from the last successful fetch, so the view toggles can
        /// re-filter without a request. It stays null until the first fetch, and becomes an empty
        /// list if the server returns no rows.
        /// </summary>
        private IList<JobBoardModel>? _jobBoardAllJobs;

        IMapper _mapper;

        #endregion

        #region Constructor
        public JobBoardViewModel(ISpinnerService spinnerService,
                                 INotificationService notificationService,
                                 IHttpService httpService,
                                 IJobFolderSyncService jobFolderSyncService,
                                 IJobOpeningService jobOpeningService,
                                 ILogger<JobBoardViewModel> logger,
                                 IDialogService dialogService,
                                 IMapper mapper)
        {
            _spinnerServiceInstance = spinnerService ?? throw new ArgumentNullException(nameof(spinnerService));
            _notificationServiceInstance = notificationService ?? throw new ArgumentNullException(nameof(notificationService));
            _httpServiceInstance = httpService ?? throw new ArgumentNullException(nameof(httpService));
            _dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _jobFolderSyncService = jobFolderSyncService ?? throw new ArgumentNullException(nameof(jobFolderSyncService));
            _jobOpeningService = jobOpeningService ?? throw new ArgumentNullException(nameof(jobOpeningService));
            _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));

            // Empty collections keep the bound properties non-null before the first fetch
            // completes.
            JobBoardEstimating = [];
            JobBoardDetailing = [];
            JobBoardApprovalDrawings = [];

            RefreshJobBoardCommand = new AsyncDelegateCommand(RefreshJobBoardAsync);
            ViewingMyJobsCommand = new DelegateCommand(ViewingMyJobs);
            ViewingAllJobsCommand = new DelegateCommand(ViewingAllJobs);
            EditJobBoardCommand = new AsyncDelegateCommand<object?>(EditJobBoardAsync);
            GetJobBoardListInitiallyCommand = new AsyncDelegateCommand(GetDataAsync);
            HistoryJobBoardCommand = new AsyncDelegateCommand<object?>(HistoryJobBoardAsync);
            OpenJobCommand = new AsyncDelegateCommand<object?>(OpenJobAsync);

            // All three grids share the same three command instances, so an edit, open or history
            // action from any grid reaches this view model's handlers with the clicked row as the
            // parameter.
            EstimatingBoardControlViewModel = new()
            {
                EditJobCommand = EditJobBoardCommand,
                OpenJobCommand = OpenJobCommand,
                OpenJobHistoryCommand = HistoryJobBoardCommand,
            };
            DetailingBoardControlViewModel = new()
            {
                EditJobCommand = EditJobBoardCommand,
                OpenJobCommand = OpenJobCommand,
                OpenJobHistoryCommand = HistoryJobBoardCommand
            };
            ApprovalBoardControlViewModel = new()
            {
                EditJobCommand = EditJobBoardCommand,
                OpenJobCommand = OpenJobCommand,
                OpenJobHistoryCommand = HistoryJobBoardCommand
            };
        }
        #endregion
        #region Properties

        public bool IsViewingMyJobs
        {
            get => _isViewingMyJobs;
            set => SetProperty(ref _isViewingMyJobs, value);
        }

        public JobBoardGridControlViewModel EstimatingBoardControlViewModel { get; }
        public JobBoardGridControlViewModel DetailingBoardControlViewModel { get; }
        public JobBoardGridControlViewModel ApprovalBoardControlViewModel { get; }

        public ObservableCollection<JobBoardModel> JobBoardEstimating
        {
            get => _jobBoardEstimating;
            set => SetProperty(ref _jobBoardEstimating, value);
        }
        public ObservableCollection<JobBoardModel> JobBoardDetailing
        {
            get => _jobBoardDetailing;
            set => SetProperty(ref _jobBoardDetailing, value);
        }
        public ObservableCollection<JobBoardModel> JobBoardApprovalDrawings
        {
            get => _jobBoardApprovalDrawings;
            set => SetProperty(ref _jobBoardApprovalDrawings, value);
        }
        public ICollectionView? EstimatingJobView
        {
            get => _estimatingJobView;
            set => SetProperty(ref _estimatingJobView, value);
        }
        public ICollectionView? DetailingJobView
        {
            get => _detailingJobView;
            set => SetProperty(ref _detailingJobView, value);
        }
        public ICollectionView? ApprovalDrawingsView
        {
            get => _approvalDrawingsView;
            set => SetProperty(ref _approvalDrawingsView, value);
        }

        #endregion
        #region Commands

        public IAsyncCommand RefreshJobBoardCommand { get; }

        public ICommand ViewingMyJobsCommand { get; }

        public ICommand ViewingAllJobsCommand { get; }

        public IAsyncCommand EditJobBoardCommand { get; }

        public ICommand GetJobBoardListInitiallyCommand { get; }

        public IAsyncCommand HistoryJobBoardCommand { get; }

        public IAsyncCommand OpenJobCommand { get; }

        #endregion
        /// <summary>
        /// Without a session it returns quietly and fetches nothing. There is no catch block, so an
        /// HTTP or mapping exception reaches the caller; RefreshJobBoardAsync catches it, but the
        /// initial-load command does not.
        /// </summary>
        private async Task GetDataAsync()
        {
            if (AuthService.Instance.Session == null)
            {
                return;
            }

            try
            {
                await _spinnerServiceInstance.Engage(nameof(GetDataAsync));
                var result = await _httpServiceInstance.GetAsync<IList<JobBoardListItemDto>>("jobboard/all");
                // The cache is replaced before the empty check, so after an empty response the
                // toggles find nothing and leave the grids unchanged.
                _jobBoardAllJobs = _mapper.Map<List<JobBoardModel>>(result);

                if (_jobBoardAllJobs.Any())
                {
                    SetData(_jobBoardAllJobs);
                    _logger.LogInformation("Job Board refreshed.");
                }
                else
                {
                    // On an empty result the grids keep whatever they showed before; only the
                    // dialog and the log report it.
                    await _dialogService.ShowErrorDialogAsync("There are no Job Board records.");
                    _logger.LogError("There are no Job Board records.");
                }
            }
            finally
            {
                // Runs on success, on an empty result and on an exception, so the spinner engaged
                // under this key is always released.
                await _spinnerServiceInstance.Release(nameof(GetDataAsync));
            }
        }
        /// <summary>
        /// GetDefaultView returns the collection's default view, and SetData assigns a new
        /// collection each time, so a new view is obtained on every call and the sort has to be
        /// applied again. Clearing first keeps sort descriptions from piling up when the same view
        /// is reused.
        /// </summary>
        private void SetJobBoardGridControlViewModel(JobBoardGridControlViewModel jobBoardGridControlViewModel,
                                                     ObservableCollection<JobBoardModel> jobs)
        {
            jobBoardGridControlViewModel.ItemsSource = CollectionViewSource.GetDefaultView(jobs);
            jobBoardGridControlViewModel.ItemsSource.SortDescriptions.Clear();
            jobBoardGridControlViewModel.ItemsSource.SortDescriptions.Add(new System.ComponentModel.SortDescription("Status", System.ComponentModel.ListSortDirection.Ascending));
            jobBoardGridControlViewModel.ItemsSource.Refresh();
        }
        /// <summary>
        /// Rebuilds all three collections from the given list, so any earlier in-place edits to
        /// rows are replaced by the list's own objects.
        /// </summary>
        private void SetData(IList<JobBoardModel> jobBoardInitial)
        {
            if (IsViewingMyJobs)
            {
                // Returns before touching any collection, so in my-jobs mode without a session the
                // grids keep their previous contents.
                if (AuthService.Instance.Session == null)
                {
                    return;
                }

                // Finds the employee record whose LogicalId matches the session user; if none
                // matches, assignedId is null and its LogicalId is treated as null in the filters
                // below.
                var assignedId = AuthService.Instance.Employees?.FirstOrDefault(f => f.LogicalId.Equals(AuthService.Instance.Session?.UserLogicalId));

                // A job is kept if it is in the Estimating category, is assigned to the current
                // employee, and is not an AdditionalWorkLog job whose status was entered more than
                // a week ago. For example, an AdditionalWorkLog job with
                // StatusEnteredOlderThanAWeek true is dropped, the same job entered recently is
                // kept, and a job in any other estimating status is kept regardless of age.
                JobBoardEstimating = new ObservableCollection<JobBoardModel>(jobBoardInitial.Where(job => JobBoardModel.GetCategory(job.Status) == JobBoardStatusCategory.Estimating && job.AssignedTo == assignedId?.LogicalId && (!job.StatusEnteredOlderThanAWeek || job.Status != JobBoardStatus.AdditionalWorkLog)));
                // Same rule as for estimating, but the age cutoff applies to
                // AdditionalWorkLogDetailing.
                JobBoardDetailing = new ObservableCollection<JobBoardModel>(jobBoardInitial.Where(job => JobBoardModel.GetCategory(job.Status) == JobBoardStatusCategory.Detailing && job.AssignedTo == assignedId?.LogicalId && (!job.StatusEnteredOlderThanAWeek || job.Status != JobBoardStatus.AdditionalWorkLogDetailing)));
                JobBoardApprovalDrawings = new ObservableCollection<JobBoardModel>(jobBoardInitial.Where(job =>
                {
                    if (JobBoardModel.GetCategory(job.Status) != JobBoardStatusCategory.Approval)
                        return false;

                    // Approval rows have no age cutoff. When the user has no matching employee,
                    // only unassigned approval jobs are shown; an unassigned job is hidden from a
                    // user who does have one.
                    if (job.AssignedTo is null && assignedId?.LogicalId is null)
                        return true;

                    if (job.AssignedTo is null || assignedId?.LogicalId is null)
                        return false;

                    return job.AssignedTo == assignedId.LogicalId;
                }));
            }
            else
            {
                // In all-jobs mode the assignee test is dropped, but the one-week cutoff for the
                // additional work log statuses still applies.
                JobBoardEstimating = new ObservableCollection<JobBoardModel>(jobBoardInitial.Where(job => JobBoardModel.GetCategory(job.Status) == JobBoardStatusCategory.Estimating && (!job.StatusEnteredOlderThanAWeek || job.Status != JobBoardStatus.AdditionalWorkLog)));
                JobBoardDetailing = new ObservableCollection<JobBoardModel>(jobBoardInitial.Where(job => JobBoardModel.GetCategory(job.Status) == JobBoardStatusCategory.Detailing && (!job.StatusEnteredOlderThanAWeek || job.Status != JobBoardStatus.AdditionalWorkLogDetailing)));
                // Every approval-category job is shown, whoever it is assigned to.
                JobBoardApprovalDrawings = new ObservableCollection<JobBoardModel>(jobBoardInitial.Where(job => JobBoardModel.GetCategory(job.Status) == JobBoardStatusCategory.Approval));
            }

            // Rebinding happens after all three collections are replaced, so each grid gets a view
            // over its new collection, sorted ascending by Status.
            SetJobBoardGridControlViewModel(EstimatingBoardControlViewModel, JobBoardEstimating);
            SetJobBoardGridControlViewModel(DetailingBoardControlViewModel, JobBoardDetailing);
            SetJobBoardGridControlViewModel(ApprovalBoardControlViewModel, JobBoardApprovalDrawings);
        }
        /// <summary>
        /// The flag is set even when nothing is cached, so the next fetch already uses the chosen
        /// mode.
        /// </summary>
        private void ViewingMyJobs()
        {
            IsViewingMyJobs = true;
            if (_jobBoardAllJobs?.Any() == true)
            {
                SetData(_jobBoardAllJobs);
            }
        }

        private void ViewingAllJobs()
        {
            IsViewingMyJobs = false;
            if (_jobBoardAllJobs?.Any() == true)
            {
                SetData(_jobBoardAllJobs);
            }
        }

        /// <summary>
        /// The spinner is engaged before the parameter check, so the finally block releases it even
        /// when the early return for a wrong parameter type is taken.
        /// </summary>
        private async Task OpenJobAsync(object? commandParameter)
        {
            try
            {
                await _spinnerServiceInstance.Engage(nameof(OpenJobAsync));

                // Cast the command parameter to JobBoardModel
                if (commandParameter is not JobBoardModel selectedJob)
                {
                    _logger.LogError("OpenJob invoked with wrong parameter type: {Type}", commandParameter?.GetType().Name);
                    return;
                }

                // Attempt to open the job
                var openResult = await _jobOpeningService.OpenJobByFolderIdAsync(selectedJob.FolderId);
                
                if (!openResult.Success)
                {
                    // Uses the service's error message when there is one, otherwise a generic
                    // text.
                    await _dialogService.ShowErrorDialogAsync(openResult.ErrorMessage ?? "Failed to open job from Job Board.");
                    _logger.LogError("Failed to open job from Job Board. FolderId: {FolderId}, Error: {ErrorMessage}", 
                        selectedJob.FolderId, openResult.ErrorMessage);
                    return;
                }

                _logger.LogInformation("Successfully opened job from Job Board. FolderId: {FolderId}", selectedJob.FolderId);
            }
            finally
            {
                await _spinnerServiceInstance.Release(nameof(OpenJobAsync));
            }
        }

        private async Task HistoryJobBoardAsync(object? commandParameter)
        {
            // This check runs before the try block, so a bad parameter shows an error without
            // engaging the spinner.
            if (commandParameter is not JobBoardModel selectedItem)
            {
                _logger.LogInformation("Something went wrong, please contact support.");
                await _dialogService.ShowErrorDialogAsync("Something went wrong, please contact support.");
                return;
            }

            try
            {
                await _spinnerServiceInstance.Engage(nameof(HistoryJobBoardAsync));
                // The id is placed into the route by text replacement; for example, a row with Id
                // 42 requests "jobboard/42/logs".
                var result = await _httpServiceInstance.GetAsync<IList<JobBoardLogDto>>(
                    "jobboard/{id}/logs".Replace("{id}", selectedItem.Id.ToString()));
                var jobBoardLogList = _mapper.Map<ObservableCollection<JobBoardLogModel>>(result);

                var dialogParameters = new DialogParameters
                {
                    { "JobBoardLogList", jobBoardLogList }
                };

                // Opens the dialog registered as JobBoardHistoryView, with the mapped log list
                // passed under the key JobBoardLogList.
                await _dialogService.ShowDialogAsync("JobBoardHistoryView", dialogParameters);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "An error occurred while fetching the Job Board logs.");
                await _dialogService.ShowErrorDialogAsync("An error occurred while fetching the Job Board logs.", ex);
            }
            finally
            {
                await _spinnerServiceInstance.Release(nameof(HistoryJobBoardAsync));
            }
        }

        /// <summary>
        /// No spinner is engaged here, because the dialog waits for the user; the refetch after OK
        /// engages its own spinner inside GetDataAsync.
        /// </summary>
        private async Task EditJobBoardAsync(object? commandParameter)
        {
            if (commandParameter is not JobBoardModel selectedItem)
            {
                await _dialogService.ShowErrorDialogAsync("Please select a job board to edit.");
                return;
            }

            // Reads the category attribute declared on the selected row's Status enum value, and
            // its Category is passed to the edit dialog.
            var categoryStatus = selectedItem.Status.GetEnumAttribute<JobBoardStatus, JobBoardStatusCategoryAttribute>();

            var dialogParameters = new DialogParameters
            {
                { "JobBoardModel", selectedItem.Instance() },
                { "CategoryStatus", categoryStatus.Category }
            };

            var dialogResult = await _dialogService.ShowDialogAsync("JobBoardEditView", dialogParameters);

            // Only an OK result refetches the whole board from the server; any other result leaves
            // the grids untouched.
            if (dialogResult.Result == ButtonResult.OK)
            {
                await RefreshJobBoardDataGridSourceAsync();
            }
        }

        /// <summary>
        /// Patches status, assignee and both due dates on the first row with a matching
        /// JobLogicalId in the category's collection, without a server call. The row is not moved
        /// to another grid or re-filtered, even if its new status belongs to a different category.
        /// </summary>
        public void UpdateJobBoard(JobBoardStatusCategory category, JobBoardModel jobBoardEdit)
        {
            JobBoardModel? jobToUpdate = null;

            switch (category)
            {
                case JobBoardStatusCategory.Estimating:
                    jobToUpdate = JobBoardEstimating.FirstOrDefault(j => j.JobLogicalId == jobBoardEdit.JobLogicalId);
                    // Each category case finds the row and then jumps to the shared update code in
                    // the Overview case.
                    goto case JobBoardStatusCategory.Overview;

                case JobBoardStatusCategory.Detailing:
                    jobToUpdate = JobBoardDetailing.FirstOrDefault(j => j.JobLogicalId == jobBoardEdit.JobLogicalId);
                    goto case JobBoardStatusCategory.Overview;

                case JobBoardStatusCategory.Approval:
                    jobToUpdate = JobBoardApprovalDrawings.FirstOrDefault(j => j.JobLogicalId == jobBoardEdit.JobLogicalId);
                    goto case JobBoardStatusCategory.Overview;

                // Called directly with Overview, jobToUpdate is still null, so nothing changes; an
                // unmatched JobLogicalId has the same effect.
                case JobBoardStatusCategory.Overview:
                    if (jobToUpdate is not null)
                    {
                        jobToUpdate.Status = jobBoardEdit.Status;
                        jobToUpdate.AssignedTo = jobBoardEdit.AssignedTo;
                        jobToUpdate.ProjectDue = jobBoardEdit.ProjectDue;
                        jobToUpdate.StatusDue = jobBoardEdit.StatusDue;
                    }
                    break;

                default:
                    // Any category outside the four handled values throws.
                    throw new ArgumentOutOfRangeException(nameof(category), category, null);
            }
        }

        /// <summary>
        /// Wraps the refetch with its own spinner key and error handling; GetDataAsync engages a
        /// second key inside, so both are active while the request runs.
        /// </summary>
        private async Task RefreshJobBoardAsync()
        {
            try
            {
                await _spinnerServiceInstance.Engage(nameof(RefreshJobBoardAsync));
                await RefreshJobBoardDataGridSourceAsync();
                await _notificationServiceInstance.ShowMessageAsync("Job Board refreshed.");
                _logger.LogInformation("Job Board refreshed.");
            }
            catch (Exception exception)
            {
                // The exception message is shown to the user and logged, and the toast is skipped
                // because its call comes after the failing step.
                await _dialogService.ShowErrorDialogAsync("Failed to refresh Job Board - " + exception.Message + ".");
                _logger.LogError(exception, "Failed to refresh Job Board - " + exception.Message + ".");
            }
            finally
            {
                await _spinnerServiceInstance.Release(nameof(RefreshJobBoardAsync));
            }
        }

        /// <summary>
        /// Public entry point for a refetch; it adds no spinner or error handling of its own, so
        /// exceptions from GetDataAsync reach the caller.
        /// </summary>
        public async Task RefreshJobBoardDataGridSourceAsync()
        {
            await GetDataAsync();
        }
    }
}
