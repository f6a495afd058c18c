/*
 * Backs the job panel by listening to the shared job data service. Job details are read straight
 * from the service's current data, while the editable project name, notes and tags are fetched
 * from the server when a change arrives and no project name is loaded yet. Edits are measured
 * against a snapshot of the last loaded or saved values, so IsDirty decides whether Save does
 * anything, and a successful PUT moves the snapshot forward. The clipboard, folder and MBS launch
 * commands act on a path passed in by the view. Dispose must run to end the subscription the
 * constructor makes.
 */
using BraleRa.Wpf.Infrastructure.Base;
using BraleRa.Wpf.Services;
using BraleRa.Wpf.Services.PrismDialogService;
using ALTENOR.Common.Dto;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Dialogs;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Windows.Input;

namespace BraleRa.Wpf.ViewModels
{
    /// <summary>
    /// Receives job change callbacks through IJobDataListener and exposes the job's fields and
    /// commands for binding.
    /// </summary>
    public class JobViewModel : BaseViewModel, IJobDataListener
    {
        #region Backing Fields

        private readonly INotificationService _notificationServiceInstance;
        private readonly ISpinnerService _spinnerServiceInstance;
        private readonly IJobDataService _jobDataService;
        private readonly IHttpService _httpServiceInstance;
        private readonly ILogger<JobViewModel> _logger;
        /// <summary>
        /// Child view model that Dispose disposes and clears.
        /// </summary>
        private PurchaseOrderViewModel _purchaseOrder;
        private readonly IDialogService _dialogService;

        private string _projectName;
        private ObservableCollection<string> _tags = [];
        private string _newTag;
        private string _importantNotes;
        /// <summary>
        /// Loaded from the server and shown, but never compared for IsDirty and never included in
        /// the save request.
        /// </summary>
        private string _purchaseOrderNotes;

        // Shadow fields for dirty tracking
        private string _originalProjectName;
        /// <summary>
        /// Together with the original project name, this holds the last loaded or saved value that
        /// IsDirty compares the live field against.
        /// </summary>
        private string _originalImportantNotes;
        /// <summary>
        /// Compared with Tags as a set, so order and repeats do not count: originals {a, b} against
        /// Tags [b, a] leave IsDirty false.
        /// </summary>
        private HashSet<string> _originalTags = [];

        // Pending INI restore, shared by every job (there is one INI file), so a later launch reuses
        // the saved text and replaces the timer
        private static readonly object _iniRestoreLock = new();
        private static System.Timers.Timer _iniRestoreTimer;
        private static string _iniOriginalContent;

        #endregion Backing Fields

        public JobViewModel(
            INotificationService notificationServiceInstance,
            ISpinnerService spinnerServiceInstance,
            IJobDataService jobDataService,
            IPortalApi portalApiInstance,
            IHttpService httpServiceInstance,
            IJobFolderSyncService jobFolderSyncService,
            ILogger<JobViewModel> logger,
            IDialogService dialogService,
            PurchaseOrderViewModel purchaseOrder)
        {
            _notificationServiceInstance = notificationServiceInstance;
            _spinnerServiceInstance = spinnerServiceInstance;
            _jobDataService = jobDataService;
            // Starts the callbacks into OnJobDataChangedAsync; Dispose removes this registration.
            _jobDataService.Subscribe(this);
            _httpServiceInstance = httpServiceInstance;
            _logger = logger;
            _dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
            _purchaseOrder = purchaseOrder;

            CopyFolderCommand = new DelegateCommand<object>(CopyFolder);
            CopyPathCommand = new DelegateCommand<object>(CopyPath);
            LaunchMbsCommand = new DelegateCommand<object>(LaunchMbs);
            UploadJobCommand = new DelegateCommand(OpenFolder);
            RemoveTagCommand = new DelegateCommand<object>(OnRemoveTag);
            AddTagCommand = new DelegateCommand(OnAddTag);
            SaveJobInfoCommand = new AsyncDelegateCommand(OnSaveJobInfoAsync);
        }

        /// <summary>
        /// Leaves every service and command null, so only members that avoid them work on an
        /// instance built this way.
        /// </summary>
        public JobViewModel()
        {
        }

        /// <summary>
        /// True only when job data exists and its job number is not blank.
        /// </summary>
        public bool HasContent => _jobDataService.Data != null && !string.IsNullOrWhiteSpace(_jobDataService.Data.JobNumber);

        /// <summary>
        /// These read-only fields fall back to an empty string while no job data is loaded, so
        /// bindings never receive null.
        /// </summary>
        public string DealerCode => _jobDataService.Data?.DealerCode ?? string.Empty;

        public string JobNumber => _jobDataService.Data?.JobNumber ?? string.Empty;

        public string CustomerName => _jobDataService.Data?.CustomerName ?? string.Empty;

        public string FolderId => _jobDataService.Data?.FolderId ?? string.Empty;

        /// <summary>
        /// Comes from the service itself rather than from its Data object.
        /// </summary>
        public string FolderPath => _jobDataService.FolderPath ?? string.Empty;

        public ObservableCollection<string> Tags
        {
            get => _tags;
            // Replacing the collection raises only Tags; code that replaces it raises IsDirty
            // itself.
            set => SetProperty(ref _tags, value, nameof(Tags));
        }

        public string NewTag
        {
            get => _newTag;
            set => SetProperty(ref _newTag, value, nameof(NewTag));
        }

        public string ProjectName
        {
            get => _projectName;
            set
            {
                // SetProperty returns true only when the value actually changed, so IsDirty is
                // re-announced only for real edits.
                if (SetProperty(ref _projectName, value, nameof(ProjectName)))
                {
                    RaisePropertyChanged(nameof(IsDirty));
                }
            }
        }

        public string ImportantNotes
        {
            get => _importantNotes;
            set
            {
                if (SetProperty(ref _importantNotes, value, nameof(ImportantNotes)))
                {
                    RaisePropertyChanged(nameof(IsDirty));
                }
            }
        }

        // Computed dirty flag
        public bool IsDirty =>
            (_projectName != _originalProjectName)
            || (_importantNotes != _originalImportantNotes)
            || !_originalTags.SetEquals(Tags);

        public string PurchaseOrderNotes
        {
            get => _purchaseOrderNotes;
            set => SetProperty(ref _purchaseOrderNotes, value, nameof(PurchaseOrderNotes));
        }

        public PurchaseOrderViewModel PurchaseOrder
        {
            get => _purchaseOrder;
            set => SetProperty(ref _purchaseOrder, value);
        }

        #region IJobDataListener Implementation

        /// <summary>
        /// Only PropertiesChanged is handled; every other change type is ignored.
        /// </summary>
        public async Task OnJobDataChangedAsync(JobDataChangedEventArgs e)
        {
            if (e.ChangeType == JobDataChangeType.PropertiesChanged)
            {
                // Server values are fetched only while ProjectName is null, so later property
                // changes do not overwrite edits already made in the panel.
                if (ProjectName is null)
                {
                    await GetDataAsync();
                }
                // All displayed values read the service data directly, so each one is re-announced
                // for the view to refresh.
                RaisePropertyChanged(nameof(HasContent));
                RaisePropertyChanged(nameof(DealerCode));
                RaisePropertyChanged(nameof(JobNumber));
                RaisePropertyChanged(nameof(ProjectName));
                RaisePropertyChanged(nameof(ImportantNotes));
                RaisePropertyChanged(nameof(PurchaseOrderNotes));
                RaisePropertyChanged(nameof(CustomerName));
                RaisePropertyChanged(nameof(FolderId));
                RaisePropertyChanged(nameof(FolderPath));
            }
        }

        #endregion IJobDataListener Implementation

        #region Data Loading

        public async Task GetDataAsync()
        {
            await LoadTagsAsync();
        }

        private async Task LoadTagsAsync()
        {
            // Without a folder id there is no key for the request, so the current values stay as
            // they are.
            if (_jobDataService.Data == null ||
                string.IsNullOrEmpty(_jobDataService.Data.FolderId))
            {
                return;
            }

            JobInfoDto? jobInfoDto = null;

            if (!string.IsNullOrEmpty(_jobDataService.Data.FolderId))
            {
                // The job info is looked up by folder id; a null reply leaves the fields and the
                // snapshot untouched.
                jobInfoDto = await _httpServiceInstance.GetAsync<JobInfoDto>(
                    $"jobinfo/folderId?folderId={_jobDataService.Data.FolderId}");
            }

            if (jobInfoDto == null)
            { return; }

            ProjectName = jobInfoDto.ProjectName;

            ImportantNotes = jobInfoDto.ImportantNotes;
            PurchaseOrderNotes = jobInfoDto.PurchaseOrderNotes;

            // Initialize Tags
            if (!string.IsNullOrEmpty(jobInfoDto.Tags))
            {
                // Tags are stored as one comma-separated string: "a, b ,c" becomes a, b and c.
                var rawTags = jobInfoDto.Tags.Split(',')
                                .Select(s => s.Trim())
                                .ToList();

                Tags = new ObservableCollection<string>(rawTags);
                // The snapshot is a separate set, so later edits to Tags do not change it.
                _originalTags = [.. rawTags];
            }
            else
            {
                Tags = [];
                _originalTags = [];
            }

            // Store original scalar values for dirty tracking
            _originalProjectName = jobInfoDto.ProjectName;
            _originalImportantNotes = jobInfoDto.ImportantNotes;

            // The setters above compared against the old snapshot; raising again now reports the
            // loaded state as clean.
            RaisePropertyChanged(nameof(IsDirty));
        }

        #endregion Data Loading

        #region Commands

        public ICommand LaunchMbsCommand { get; }
        public ICommand CopyPathCommand { get; }
        public ICommand CopyFolderCommand { get; }
        public ICommand UploadJobCommand { get; }
        public ICommand RemoveTagCommand { get; }
        public ICommand AddTagCommand { get; }
        public ICommand SaveJobInfoCommand { get; }

        /// <summary>
        /// Opening the folder through the shell shows it in the default file browser; a missing
        /// folder does nothing.
        /// </summary>
        private void OpenFolder()
        {
            if (Directory.Exists(FolderPath))
            {
                Process.Start(new ProcessStartInfo
                {
                    FileName = FolderPath,
                    UseShellExecute = true
                });
            }
        }

        private void OnRemoveTag(object obj)
        {
            // The command parameter is the tag text; Remove drops the first exact, case-sensitive
            // match.
            var tagValue = obj?.ToString();
            if (string.IsNullOrEmpty(tagValue))
                return;

            Tags.Remove(tagValue);
            RaisePropertyChanged(nameof(IsDirty));
        }

        private void OnAddTag()
        {
            var trimmedTag = NewTag?.Trim();
            if (string.IsNullOrEmpty(trimmedTag))
                return;

            // Prevent duplicates:
            if (Tags.Any(t => string.Equals(t, trimmedTag, StringComparison.OrdinalIgnoreCase)))
            {
                NewTag = string.Empty;
                return;
            }

            Tags.Add(trimmedTag);
            NewTag = string.Empty;
            RaisePropertyChanged(nameof(IsDirty));
        }

        /// <summary>
        /// Called when the user clicks "Save" to persist Tags, Project Name, and Important Notes.
        /// </summary>
        private async Task OnSaveJobInfoAsync()
        {
            // Saving needs both loaded job data and a logical id, because the id is the key sent
            // to the server.
            if (_jobDataService.Data == null || _jobDataService.JobLogicalId is null)
            {
                return;
            }

            if (!IsDirty)
            { return; }

            // Engage and Release use the same key, and the finally block ensures the spinner is
            // released on every path.
            await _spinnerServiceInstance.Engage(nameof(OnSaveJobInfoAsync));
            try
            {
                // Tags are joined back into the stored format: [a, b] becomes "a,b".
                var joinedTags = string.Join(",", Tags).Trim();

                var saveInfo = new JobInfoDto
                {
                    JobLogicalId = _jobDataService.JobLogicalId.Value,
                    Tags = joinedTags,
                    ProjectName = ProjectName,
                    ImportantNotes = ImportantNotes
                };

                // The reply is not used; success means only that no exception was thrown.
                await _httpServiceInstance.PutAsync<JobInfoDto>("jobinfo", saveInfo);

                // The snapshot moves forward only after the PUT returns, so a failed save leaves
                // IsDirty true and the edits still pending.
                _originalProjectName = ProjectName;
                _originalImportantNotes = ImportantNotes;
                _originalTags = new HashSet<string>(Tags);

                RaisePropertyChanged(nameof(IsDirty));

                await _notificationServiceInstance.ShowMessageAsync("Job info saved.");
            }
            catch (Exception ex)
            {
                // A failure is shown to the user and logged, and the method returns normally.
                await _dialogService.ShowErrorDialogAsync("Error occurred saving job info", ex);
                _logger.LogError("Error occurred saving job info");
            }
            finally
            {
                await _spinnerServiceInstance.Release(nameof(OnSaveJobInfoAsync));
            }
        }

        /// <summary>
        /// Copies only the last path segment: a job folder path ending in J100 puts "J100" on the
        /// clipboard.
        /// </summary>
        public void CopyFolder(object path)
        {
            if (path is not string folderPath || !Directory.Exists(folderPath))
            {
                // The dialog task is not awaited, so the command returns immediately.
                _ = _dialogService.ShowErrorDialogAsync("Invalid path or folder does not exist.");
                return;
            }
            var folderName = System.IO.Path.GetFileName(folderPath);
            System.Windows.Forms.Clipboard.SetText(folderName);
            _ = _notificationServiceInstance.ShowMessageAsync($"Copied {folderName}");
        }

        /// <summary>
        /// Copies the parent folder with a trailing separator: a folder Jobs holding J100 gives the
        /// Jobs path followed by the separator.
        /// </summary>
        public void CopyPath(object path)
        {
            if (path is not string folderPath || !Directory.Exists(folderPath))
            {
                _ = _dialogService.ShowErrorDialogAsync("Invalid path or folder does not exist.");
                return;
            }
            var folderName = System.IO.Path.GetDirectoryName(folderPath);
            // A root folder has no parent, so GetDirectoryName yields nothing and an error is
            // shown instead.
            if (string.IsNullOrEmpty(folderName))
            {
                _ = _dialogService?.ShowErrorDialogAsync("Cannot determine parent path.");
                return;
            }

            string normalizedPath = folderName + System.IO.Path.DirectorySeparatorChar;
            System.Windows.Forms.Clipboard.SetText(normalizedPath);
            _ = _notificationServiceInstance.ShowMessageAsync($"Copied {normalizedPath}");
        }

        /// <summary>
        /// Points the MBS program at the job by rewriting its INI file, starts the program, then
        /// puts the file back after five seconds.
        /// </summary>
        public void LaunchMbs(object path)
        {
            string iniFilePath = @"C:\MBS\system\SBS.ini";
            string exePath = @"C:\MBS\EXEWIN1\MBS2.EXE";

            // The job path, the INI file and the program must all exist; ArePathsValid shows an
            // error for each one that does not.
            if (path is not string jobPath || string.IsNullOrEmpty(jobPath) || !ArePathsValid(jobPath, iniFilePath, exePath))
            { return; }

            try
            {
                // The full text is read before rewriting, so the restore can write back exactly
                // what was there. While an earlier restore is pending, its saved text is reused.
                string originalContent;
                lock (_iniRestoreLock)
                {
                    originalContent = _iniRestoreTimer != null ? _iniOriginalContent : File.ReadAllText(iniFilePath);
                }

                UpdateLaunchMbsIniFile(iniFilePath, jobPath);
                // This also copies the job folder name to the clipboard and shows its own
                // notification.
                CopyFolder(path);
                Process.Start(exePath);

                // The delay gives the started program time to read the rewritten file; the restore
                // runs even if the program is still open.
                RestoreLaunchMbsIniFileAfterDelay(iniFilePath, originalContent, TimeSpan.FromSeconds(5));
            }
            catch (Exception ex)
            {
                _ = _dialogService?.ShowErrorDialogAsync($"An error occurred: {ex.Message}", ex);
            }
        }

        /// <summary>
        /// Reports every missing path in its own error dialog rather than stopping at the first
        /// one.
        /// </summary>
        private bool ArePathsValid(params string[] paths)
        {
            // No arguments at all counts as a failure.
            if (paths == null || paths.Length == 0)
            {
                _ = _dialogService?.ShowErrorDialogAsync("No paths provided for validation.");
                return false;
            }

            var missingPaths = paths
                .ToDictionary(path => path, path => IsValidPath(path))
                .Where(p => !p.Value)
                .Select(p => p.Key)
                .ToList();

            if (missingPaths.Any())
            {
                foreach (var missingPath in missingPaths)
                    _ = _dialogService?.ShowErrorDialogAsync($"{missingPath} does not exist.");
                return false;
            }

            return true;
        }

        private void UpdateLaunchMbsIniFile(string iniFilePath, string jobPath)
        {
            var iniContent = File.ReadAllLines(iniFilePath);
            // Only the first line starting with DEFAULTJOB=, in any case, is replaced; without
            // such a line the file is not written.
            int defaultJobIndex = Array.FindIndex(iniContent, line => line.StartsWith("DEFAULTJOB=", StringComparison.OrdinalIgnoreCase));
            if (defaultJobIndex >= 0)
            {
                iniContent[defaultJobIndex] = $"DEFAULTJOB={jobPath}";
                File.WriteAllLines(iniFilePath, iniContent);
            }
        }

        private void RestoreLaunchMbsIniFileAfterDelay(string iniFilePath, string originalContent, TimeSpan delay)
        {
            // AutoReset false makes the timer fire once; its Elapsed handler runs on a thread-pool
            // thread.
            var timer = new System.Timers.Timer(delay.TotalMilliseconds) { AutoReset = false };
            timer.Elapsed += (sender, e) =>
            {
                try
                {
                    lock (_iniRestoreLock)
                    {
                        // A later launch replaces this timer and takes over the restore.
                        if (_iniRestoreTimer != timer)
                            return;
                        File.WriteAllText(iniFilePath, originalContent);
                        _iniRestoreTimer = null;
                    }
                    _ = _notificationServiceInstance.ShowMessageAsync("INI file restored to original state.");
                }
                catch (Exception ex)
                {
                    _ = _dialogService?.ShowErrorDialogAsync($"Failed to restore INI file: {ex.Message}", ex);
                }
                finally
                {
                    // The timer disposes itself after its single run, whether or not the restore
                    // succeeded.
                    timer.Dispose();
                }
            };
            lock (_iniRestoreLock)
            {
                _iniRestoreTimer?.Dispose();
                _iniRestoreTimer = timer;
                _iniOriginalContent = originalContent;
            }
            timer.Start();
        }

        #endregion Commands

        #region IDisposable Support

        /// <summary>
        /// Unsubscribing stops further job change callbacks reaching this instance after disposal.
        /// </summary>
        public override void Dispose()
        {
            PurchaseOrder?.Dispose();
            PurchaseOrder = null;
            _jobDataService?.UnSubscribe(this);
            base.Dispose();
        }

        #endregion IDisposable Support

        /// <summary>
        /// Accepts an existing file or an existing directory; a blank path is invalid.
        /// </summary>
        internal static bool IsValidPath(string path)
        {
            return !string.IsNullOrWhiteSpace(path) && (File.Exists(path) || Directory.Exists(path));
        }
    }
}
