/*
 * The SIZ library panel of an open job: shows the library assigned to the job and opens the
 * Apply Library and Manage Libraries dialogs. A library applied through the dialog becomes the
 * assigned one shown here.
 */
using System.Windows.Input;
using BraleRa.Wpf.Infrastructure.Base;
using BraleRa.Wpf.Model.SizLibrary;
using BraleRa.Wpf.Services;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Dialogs;

namespace BraleRa.Wpf.ViewModels.SizLibrary
{
    public class JobControlViewModel : BaseViewModel
    {
        private readonly IDialogService _dialogService;
        private readonly ISizLibraryService _sizLibraryService;
        private readonly IJobDataService _jobDataService;
        private readonly ILogger<JobControlViewModel> _logger;
        /// <summary>
        /// Backing field for AssignedLibrary. It is null until the load finishes or when the job
        /// has none.
        /// </summary>
        private JobSizLibraryModel? _assignedLibrary;

        public JobControlViewModel(
            IDialogService dialogService,
            ISizLibraryService sizLibraryService,
            IJobDataService jobDataService,
            ILogger<JobControlViewModel> logger)
        {
            _dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
            _sizLibraryService = sizLibraryService ?? throw new ArgumentNullException(nameof(sizLibraryService));
            _jobDataService = jobDataService ?? throw new ArgumentNullException(nameof(jobDataService));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));

            OpenApplyLibraryCommand = new AsyncDelegateCommand(OpenApplyLibraryAsync);
            ManageLibraryCommand = new AsyncDelegateCommand(ManageLibraryAsync);

            // Started without awaiting, so the constructor returns with AssignedLibrary null. The
            // property is set later and raises its change notification. Errors are caught inside
            // the method.
            _ = LoadAssignedLibraryAsync();
        }

        public ICommand OpenApplyLibraryCommand { get; }

        public ICommand ManageLibraryCommand { get; }

        public JobSizLibraryModel? AssignedLibrary
        {
            get => _assignedLibrary;
            set => SetProperty(ref _assignedLibrary, value);
        }

        private async Task LoadAssignedLibraryAsync()
        {
            try
            {
                // Does nothing when no job id is set, which leaves AssignedLibrary null.
                if (_jobDataService.JobLogicalId is Guid jobLogicalId)
                {
                    // The job's logical id is sent as a string.
                    AssignedLibrary = await _sizLibraryService.GetJobAssignedSizLibraryAsync(jobLogicalId.ToString());
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Failed to load the SIZ library assigned to the job.");
            }
        }

        private async Task OpenApplyLibraryAsync()
        {
            var result = await _dialogService.ShowDialogAsync("OpenApplyLibraryView");

            // Only an OK result that carries an "AppliedJobSizLibrary" value of type
            // JobSizLibraryModel replaces the shown library. Any other result leaves it as it was.
            if (result.Result == ButtonResult.OK &&
                result.Parameters.TryGetValue<JobSizLibraryModel>("AppliedJobSizLibrary", out var applied))
            {
                AssignedLibrary = applied;
            }
        }

        private async Task ManageLibraryAsync()
        {
            // The dialog's result is not read, so AssignedLibrary keeps its value after the dialog
            // closes.
            await _dialogService.ShowDialogAsync("ManageLibraryView");
        }
    }
}
