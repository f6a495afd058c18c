using BraleRa.Wpf.Enums;
using BraleRa.Wpf.Infrastructure;
using BraleRa.Wpf.Model.SizLibrary;
using BraleRa.Wpf.Services;
using BraleRa.Wpf.Services.PrismDialogService;
using BraleRa.Wpf.ViewModels.Bases;
using ALTENOR.Common.Dto;
using ALTENOR.Common.Infrastructure;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Dialogs;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace BraleRa.Wpf.ViewModels.SizLibrary
{
    /// <summary>
    /// ViewModel for the OpenApplyLibrary dialog, responsible for managing the selection
    /// and application of SizLibrary files to a job folder.
    /// </summary>
    public class OpenApplyLibraryViewModel : DialogViewModelBase
    {
        private readonly IJobDataService _jobDataService;
        private readonly ISizLibraryService _sizLibraryService;
        private readonly IDialogService _dialogService;
        private readonly INotificationService _notificationService;
        private readonly ILogger<OpenApplyLibraryViewModel> _logger;
        private SizLibraryModel _selectedLibrary;

        private readonly ObservableCollection<SizLibraryModel> _sizLibraries;
        private readonly ObservableCollection<SizLibraryFileModel> _libraryFiles;

        protected override string DefaultTitle => "Apply Library";

        /// <summary>
        /// Initializes a new instance of the <see cref="OpenApplyLibraryViewModel"/> class.
        /// </summary>
        /// <param name="jobDataService">Service for accessing job data such as folder path and job ID.</param>
        /// <param name="notificationService">Service used to display notification messages.</param>
        /// <param name="logger">Logger instance for logging actions and errors.</param>
        /// <param name="sizLibraryService">Service for handling SizLibrary operations.</param>
        /// <param name="dialogService">Service to show modal dialog windows.</param>
        /// <exception cref="ArgumentNullException">Thrown when any required service is null.</exception>
        public OpenApplyLibraryViewModel(
            IJobDataService jobDataService,
            INotificationService notificationService,
            ILogger<OpenApplyLibraryViewModel> logger,
            ISizLibraryService sizLibraryService,
            IDialogService dialogService)
        {
            _jobDataService = jobDataService ?? throw new ArgumentNullException(nameof(jobDataService));
            _notificationService = notificationService ?? throw new ArgumentNullException(nameof(notificationService));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _sizLibraryService = sizLibraryService ?? throw new ArgumentNullException(nameof(sizLibraryService));
            _dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));

            _sizLibraries = new();
            _libraryFiles = new();

            ApplyCommand = new AsyncDelegateCommand(ApplyAsync);
            CancelCommand = new DelegateCommand(Cancel);
        }

        /// <summary>
        /// Gets the read-only collection of SizLibrary entries available for selection.
        /// </summary>
        public IEnumerable<SizLibraryModel> SizLibraries => _sizLibraries;

        /// <summary>
        /// Gets the collection of files contained in the currently selected SizLibrary.
        /// </summary>
        public IEnumerable<SizLibraryFileModel> LibraryFiles => _libraryFiles;

        /// <summary>
        /// Gets the file path of the job folder. Provides empty string if null.
        /// </summary>
        public string FolderPath => _jobDataService.FolderPath ?? string.Empty;

        /// <summary>
        /// Gets or sets the selected SizLibrary. Triggers file loading on change.
        /// </summary>
        public SizLibraryModel SelectedLibrary
        {
            get => _selectedLibrary;
            set
            {
                // This is fire-and-forget: a load that a later selection overtakes leaves the list
                // and the busy flag to the later load.
                if (SetProperty(ref _selectedLibrary, value))
                    _ = LoadFilesForLibraryAsync(value);
            }
        }

        /// <summary>
        /// Command that triggers the file application logic.
        /// </summary>
        public ICommand ApplyCommand { get; }

        /// <summary>
        /// Command that cancels the dialog and performs cleanup.
        /// </summary>
        public ICommand CancelCommand { get; }

        /// <summary>
        /// Loads all available SizLibrary entries in alphabetical order and populates the collection.
        /// </summary>
        private async Task LoadLibrariesAsync()
        {
            try
            {
                IsBusy = true;

                var libraries = await _sizLibraryService.GetAllSizLibrariesAsync();

                // The collection is cleared only after the fetch succeeds, so a failed fetch keeps
                // any earlier entries.
                _sizLibraries.Clear();  // Clear the ObservableCollection

                // Ensure SizLibraries are always alphabetical
                foreach (var lib in libraries.OrderBy(lib => lib.Name))
                {
                    _sizLibraries.Add(lib);
                }

                RaisePropertyChanged(nameof(SizLibraries));
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Failed to load libraries.");
                await _dialogService.ShowErrorDialogAsync("Failed to load libraries. Please try again later.", ex);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Loads files for a selected SizLibrary from the library service.
        /// </summary>
        /// <param name="library">The selected SizLibrary.</param>
        private async Task LoadFilesForLibraryAsync(SizLibraryModel library)
        {
            // A null selection leaves the previous file list in place.
            if (library == null) return;

            try
            {
                IsBusy = true;

                var files = await _sizLibraryService.GetSizLibraryFilesAsync(library.Id);
                if (library != SelectedLibrary) return;
                // The list is cleared only after the fetch succeeds, so a failed fetch leaves the
                // previous library's files shown.
                _libraryFiles.Clear();  // Clear before adding new files

                foreach (var fileModel in files)
                {
                    // GetDestinationPath throws for a name that resolves outside the folder. The
                    // catch below then aborts the whole load, leaving the files added so far in
                    // the list.
                    var destPath = GetDestinationPath(fileModel.FileName);

                    bool isChecked = true;
                    bool isEnabled = true;

                    // Determine the status based on file comparison
                    SizLibraryFilesStatus status;
                    if (!File.Exists(destPath))
                    {
                        status = SizLibraryFilesStatus.New;
                    }
                    else if (FileHelper.CompareTextFiles(await File.ReadAllBytesAsync(destPath), fileModel.Content))
                    {
                        status = SizLibraryFilesStatus.Identical;
                        isChecked = false;
                        isEnabled = false;
                    }
                    else
                    {
                        status = SizLibraryFilesStatus.Overwrite;
                    }

                    // Set the status
                    fileModel.Status = status;

                    // Set the source path for this file
                    fileModel.SourcePath = FolderPath;

                    // Set the checkbox state and enable/disable it
                    fileModel.IsChecked = isChecked;
                    fileModel.IsEnabled = isEnabled;

                    // Add file to the collection
                    if (library != SelectedLibrary) return;
                    _libraryFiles.Add(fileModel);

                    // Notify UI that the LibraryFiles collection has changed
                    RaisePropertyChanged(nameof(LibraryFiles));
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, $"Failed to load files for library {library.Name}");
                await _dialogService.ShowErrorDialogAsync($"Failed to load files for library {library.Name}", ex);
            }
            finally
            {
                if (library == SelectedLibrary || SelectedLibrary is null) IsBusy = false;
            }
        }

        /// <summary>
        /// Executes the logic to apply selected SizLibrary files to the job folder.
        /// Handles read-only file conflicts, creates any missing directories, and logs results.
        /// </summary>
        private async Task ApplyAsync()
        {
            // IsBusy is set before validation so the busy state covers every prompt in the apply
            // flow. The finally block resets it on every return path.
            IsBusy = true;
            try
            {
                if (!await ValidateInputAsync())
                    return;

                // The checked set is taken from the current list at apply time, so files the user
                // toggles after loading are respected.
                var filesToApply = LibraryFiles.Where(f => f.IsChecked).ToList();
                
                if (!await CheckFilesToApplyAsync(filesToApply))
                    return;

                var readOnlyResult = await HandleReadOnlyFilesAsync(filesToApply);
                if (!readOnlyResult.ShouldContinue)
                    return;

                var applyResult = await ApplyFilesToJobFolderAsync(readOnlyResult.FilesToApply, readOnlyResult.ReadOnlyFileNames, readOnlyResult.RemoveReadOnlyFlags);

                // The library is linked to the job only if at least one file was written. A run
                // where every write failed or was skipped leaves no assignment.
                if (applyResult.AppliedFiles.Any())
                {
                    await SaveLibraryAssignmentAsync();
                }

                // The log is written even when nothing was applied, so skipped and failed runs are
                // still recorded. It gets every checked file, so read-only files the user chose to
                // skip are listed as skipped.
                await WriteApplicationLogAsync(filesToApply, applyResult);
                await ShowResultsToUserAsync(applyResult);

                // Pass the applied JobSizLibraryModel to the RequestClose event
                if (applyResult.AppliedFiles.Any() && SelectedLibrary != null)
                {
                    var appliedLibrary = new JobSizLibraryModel
                    {
                        JobLogicalId = _jobDataService.JobLogicalId ?? Guid.Empty,
                        LibraryId = SelectedLibrary.Id,
                        AddedBy = AuthService.Instance.Session?.UserLogicalId,
                        AddedOn = DateTime.UtcNow,
                        SizLibrary = SelectedLibrary
                    };
                    var dialogResult = new DialogResult(ButtonResult.OK);
                    dialogResult.Parameters.Add("AppliedJobSizLibrary", appliedLibrary);
                    RequestClose.Invoke(dialogResult);
                }
                else
                {
                    RequestClose.Invoke();
                }
            }
            catch (Exception ex)
            {
                // Exceptions rethrown from ApplyFilesToJobFolderAsync land here, and the dialog
                // stays open.
                await HandleApplyExceptionAsync(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }
        /// <summary>
        /// Validates that the user has selected a valid library.
        /// </summary>
        /// <returns>True if validation passes, otherwise false.</returns>
        private async Task<bool> ValidateInputAsync()
        {
            try
            {
                // Guid.Empty is treated as no selection.
                if (SelectedLibrary == null || SelectedLibrary.Id == Guid.Empty)
                {
                    await _notificationService.ShowMessageAsync("Please select a valid library before applying.");
                    _logger.LogWarning("Apply operation attempted with no library selected");
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error during input validation");
                await _dialogService.ShowErrorDialogAsync("Error validating input. Please try again.", ex);
                return false;
            }
        }

        /// <summary>
        /// Checks if there are any files to apply and notifies user if there aren't any.
        /// </summary>
        /// <param name="filesToApply">The list of files to potentially apply.</param>
        /// <returns>True if there are files to apply, otherwise false.</returns>
        private async Task<bool> CheckFilesToApplyAsync(List<SizLibraryFileModel> filesToApply)
        {
            // Besides identical files, this also fires when the user unchecks everything, even
            // though the message says all files are identical.
            if (!filesToApply.Any())
            {
                await _notificationService.ShowMessageAsync("There are no files in the library to apply. All files are identical to those already in the job folder.");
                _logger.LogInformation("No files to apply for library {LibraryName} - all files are identical", SelectedLibrary?.Name);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Handles read-only file conflicts by prompting user and managing the flow.
        /// </summary>
        /// <param name="filesToApply">The files to check for read-only conflicts.</param>
        /// <returns>Result containing whether to continue, the files to apply, and read-only file names.</returns>
        private async Task<ReadOnlyFilesResult> HandleReadOnlyFilesAsync(List<SizLibraryFileModel> filesToApply)
        {
            try
            {
                var readOnlyFiles = new List<string>();
                var readOnlyFileNames = new List<string>();
                
                // Check for read-only files among those to be overwritten
                foreach (var file in filesToApply.Where(f => f.Status == SizLibraryFilesStatus.Overwrite))
                {
                    var destPath = GetDestinationPath(file.FileName);
                    // Only Overwrite files are checked, because New files have no existing
                    // destination and Identical ones are unchecked and disabled at load. The name
                    // is tracked separately from the path so later steps can match on FileName.
                    if (File.Exists(destPath) && (File.GetAttributes(destPath) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        readOnlyFiles.Add(destPath);
                        readOnlyFileNames.Add(file.FileName);
                    }
                }

                // This defaults to true so that, when no read-only files exist, readOnlyFileNames
                // is empty and nothing is later treated as skipped or restored.
                var removeReadOnlyFlags = true;
                var finalFilesToApply = filesToApply;

                // Handle read-only files found among those to be overwritten
                if (readOnlyFiles.Any())
                {
                    _logger.LogInformation("Found {Count} read-only files that need to be overwritten", readOnlyFiles.Count);
                    
                    var message = "The following files are set to Read-Only and will be overwritten:\n\n" +
                                  string.Join("\n", readOnlyFiles.Select(Path.GetFileName)) +
                                  "\n\nDo you want to proceed by removing the read-only flag on these files?\n" +
                                  "Selecting 'No' will skip these files and continue with the rest.";

                    var confirmResult = await _dialogService.ShowConfirmDialogAsync(
                        new ConfirmDialogParameters(
                            title: "Read-Only Files Detected",
                            message: message,
                            buttons: new List<DialogButtonOption>()
                            {
                                new(ButtonIDs.YES, ButtonResult.Yes),
                                new(ButtonIDs.NO, ButtonResult.No)
                            }));

                    if (confirmResult.Result == ButtonResult.Yes) 
                    {
                        await RemoveReadOnlyAttributesAsync(readOnlyFiles);
                    }
                    else
                    {
                        // User chose not to remove read-only flags, exclude those files
                        removeReadOnlyFlags = false;
                        // Skipped read-only files are filtered by name here.
                        // ApplyFilesToJobFolderAsync then reports them from readOnlyFileNames, not
                        // from this list.
                        finalFilesToApply = filesToApply.Where(f => !readOnlyFileNames.Contains(f.FileName)).ToList();
                        _logger.LogInformation("User chose to skip {Count} read-only files: {Files}", readOnlyFileNames.Count, string.Join(", ", readOnlyFileNames));
                    }
                }

                return new ReadOnlyFilesResult(finalFilesToApply, readOnlyFileNames, removeReadOnlyFlags, true);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error handling read-only files");
                await _dialogService.ShowErrorDialogAsync("Error handling read-only files. Operation cancelled.", ex);
                // ShouldContinue is false here, so ApplyAsync stops before any file is written.
                return new ReadOnlyFilesResult(filesToApply, new List<string>(), false, false);
            }
        }

        /// <summary>
        /// Removes read-only attributes from the specified files.
        /// </summary>
        /// <param name="readOnlyFiles">List of file paths to remove read-only attributes from.</param>
        private Task RemoveReadOnlyAttributesAsync(List<string> readOnlyFiles)
        {
            foreach (var file in readOnlyFiles)
            {
                try
                {
                    // A failure on one file is logged and the loop continues. That file stays
                    // read-only, so its write later lands in failedFiles.
                    var attrs = File.GetAttributes(file);
                    attrs &= ~FileAttributes.ReadOnly;
                    File.SetAttributes(file, attrs);
                    _logger.LogDebug("Removed read-only attribute from {File}", Path.GetFileName(file));
                }
                catch (Exception ex)
                {
                    _logger.LogWarning(ex, "Failed to remove read-only flag from {File}", file);
                }
            }
            
            // The work is synchronous; the Task return only fits the async call site.
            return Task.CompletedTask;
        }

        /// <summary>
        /// Applies the selected files to the job folder, handling directory creation and read-only restoration.
        /// </summary>
        /// <param name="filesToApply">The files to apply to the job folder.</param>
        /// <param name="readOnlyFileNames">The names of files that were read-only and had flags removed.</param>
        /// <param name="removeReadOnlyFlags">Whether read-only flags were removed.</param>
        /// <returns>Result containing applied files, failed files, and skipped read-only files.</returns>
        private async Task<ApplyFilesResult> ApplyFilesToJobFolderAsync(List<SizLibraryFileModel> filesToApply, List<string> readOnlyFileNames, bool removeReadOnlyFlags)
        {
            var appliedFiles = new List<string>();
            var failedFiles = new List<string>();
            var skippedReadOnlyFiles = new List<string>();
            var filesToRestoreReadOnly = new List<string>();

            try
            {
                // Track skipped files
                if (!removeReadOnlyFlags && readOnlyFileNames.Any())
                {
                    skippedReadOnlyFiles.AddRange(readOnlyFileNames);
                }

                foreach (var file in filesToApply)
                {
                    try
                    {
                        var destPath = GetDestinationPath(file.FileName);

                        // Create directories if needed
                        Directory.CreateDirectory(Path.GetDirectoryName(destPath)!);

                        // Write the file
                        await File.WriteAllBytesAsync(destPath, file.Content);
                        appliedFiles.Add(file.FileName);
                        _logger.LogDebug("Successfully applied file: {FileName}", file.FileName);

                        // Track which files need read-only flag restored
                        if (removeReadOnlyFlags && readOnlyFileNames.Contains(file.FileName))
                        {
                            filesToRestoreReadOnly.Add(destPath);
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.LogError(ex, "Failed to apply file: {FileName}", file.FileName);
                        failedFiles.Add(file.FileName);
                    }
                }

                // Restore read-only attributes
                await RestoreReadOnlyAttributesAsync(filesToRestoreReadOnly);

                _logger.LogInformation("File application completed. Applied: {Applied}, Failed: {Failed}, Skipped: {Skipped}", 
                    appliedFiles.Count, failedFiles.Count, skippedReadOnlyFiles.Count);

                return new ApplyFilesResult(appliedFiles, failedFiles, skippedReadOnlyFiles);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error during file application process");
                throw;
            }
        }

        /// <summary>
        /// Restores read-only attributes to the specified files.
        /// </summary>
        /// <param name="filesToRestoreReadOnly">List of file paths to restore read-only attributes to.</param>
        private async Task RestoreReadOnlyAttributesAsync(List<string> filesToRestoreReadOnly)
        {
            foreach (var file in filesToRestoreReadOnly)
            {
                try
                {
                    var attrs = File.GetAttributes(file);
                    attrs |= FileAttributes.ReadOnly;
                    File.SetAttributes(file, attrs);
                    _logger.LogInformation("Restored read-only attribute to {File}", Path.GetFileName(file));
                }
                catch (Exception ex)
                {
                    _logger.LogWarning(ex, "Failed to restore read-only flag to {File}", file);
                }
            }
        }

        /// <summary>
        /// Saves the library assignment to the job.
        /// </summary>
        private async Task SaveLibraryAssignmentAsync()
        {
            try
            {
                await SetAppliedLibraryDataAsync(_jobDataService.JobLogicalId, SelectedLibrary.Id);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error saving library assignment");
                // The assignment failure is reported but swallowed, so the apply still finishes
                // and the dialog still closes.
                await _dialogService.ShowErrorDialogAsync("Files were applied successfully, but failed to save library assignment to database.", ex);
            }
        }

        /// <summary>
        /// Writes the application log to disk.
        /// </summary>
        /// <param name="filesToApply">The files that were processed.</param>
        /// <param name="applyResult">The results of the application process.</param>
        private async Task WriteApplicationLogAsync(List<SizLibraryFileModel> filesToApply, ApplyFilesResult applyResult)
        {
            try
            {
                // Only .siz and .blk files decide whether this counts as a full apply; other
                // extensions never affect it. A file counts if it is identical (unchecked at load)
                // or checked and applied or skipped as read-only. With no .siz or .blk files at
                // all, All returns true.
                var isFullApply = LibraryFiles
                    .Where(f => {
                        var ext = Path.GetExtension(f.FileName)?.ToLower();
                        return ext == ".siz" || ext == ".blk";
                    })
                    .All(file => (file.IsChecked || file.Status == SizLibraryFilesStatus.Identical) && (
                        applyResult.AppliedFiles.Contains(file.FileName) || 
                        file.Status == SizLibraryFilesStatus.Identical ||
                        applyResult.SkippedReadOnlyFiles.Contains(file.FileName)
                    ));

                // WriteLibraryApplicationLogAsync rethrows; the catch below swallows that after
                // logging, so the result still reaches the user.
                await WriteLibraryApplicationLogAsync(filesToApply, applyResult.AppliedFiles, applyResult.SkippedReadOnlyFiles, isFullApply);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error writing application log");
                // Don't throw - logging failure shouldn't stop the main operation
            }
        }

        /// <summary>
        /// Shows the results to the user.
        /// </summary>
        /// <param name="applyResult">The results to display.</param>
        private async Task ShowResultsToUserAsync(ApplyFilesResult applyResult)
        {
            try
            {
                string message = "";

                if (applyResult.AppliedFiles.Any())
                    message += $"Applied files:\n{string.Join("\n", applyResult.AppliedFiles)}\n\n";

                if (applyResult.SkippedReadOnlyFiles.Any())
                    message += $"Skipped read-only files:\n{string.Join("\n", applyResult.SkippedReadOnlyFiles)}\n\n";

                if (applyResult.FailedFiles.Any())
                    message += $"Failed to apply files:\n{string.Join("\n", applyResult.FailedFiles)}";

                // When nothing was applied, skipped or failed, no message is shown.
                if (!string.IsNullOrWhiteSpace(message))
                {
                    await _notificationService.ShowMessageAsync(message);
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error showing results to user");
                await _dialogService.ShowErrorDialogAsync("Operation completed but failed to display results.", ex);
            }
        }

        /// <summary>
        /// Handles exceptions that occur during the apply operation.
        /// </summary>
        /// <param name="ex">The exception that occurred.</param>
        private async Task HandleApplyExceptionAsync(Exception ex)
        {
            _logger.LogError(ex, "Unexpected error during apply operation for library {LibraryName}", 
                SelectedLibrary?.Name ?? "Unknown");
            await _dialogService.ShowErrorDialogAsync($"An unexpected error occurred during the apply operation: {ex.Message}", ex);
        }

        /// <summary>
        /// Assigns the selected library to the specified job via the job service.
        /// </summary>
        /// <param name="jobLogicalId">The job identifier to associate with the library.</param>
        /// <param name="libraryId">The library identifier to assign.</param>
        private async Task SetAppliedLibraryDataAsync(Guid? jobLogicalId, Guid libraryId)
        {
            // Without a job id the link is skipped with only a warning, and no error reaches the
            // user.
            if (jobLogicalId is null)
            {
                _logger.LogWarning(
                    "Cannot assign library {LibraryId} to null jobLogicalId.", libraryId);
                return;
            }

            JobSizLibraryDto dto = new()
            {
                JobLogicalId = jobLogicalId.Value,
                LibraryId = libraryId,
                AddedBy = AuthService.Instance.Session?.UserLogicalId,
                AddedOn = DateTime.UtcNow,
            };

            try
            {
                // Call the proper API endpoint through the service
                await _sizLibraryService.PostAsync<object>("sizlibraries/assign", dto);

                _logger.LogInformation("Successfully linked library {LibraryId} to job {JobLogicalId}",
                    libraryId, jobLogicalId);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error assigning library {LibraryId} to job {JobLogicalId}", libraryId, jobLogicalId);
                throw;
            }
        }

        /// <summary>
        /// Writes a detailed report of which SizLibrary files were applied to the job folder.
        /// </summary>
        /// <param name="selectedFiles">List of files selected for application.</param>
        /// <param name="appliedFiles">List of files successfully applied.</param>
        /// <param name="skippedReadOnlyFiles">List of files skipped due to read-only flag.</param>
        /// <param name="isFullApply">Indicates if the full library was applied.</param>
        private async Task WriteLibraryApplicationLogAsync(
            List<SizLibraryFileModel> selectedFiles,
            List<string> appliedFiles,
            List<string> skippedReadOnlyFiles,
            bool isFullApply)
        {
            try
            {
                var logPath = Path.Combine(FolderPath, "LibraryApplicationLog.md");
                // Local time and the local zone name are used because the log is meant for people
                // reading the job folder.
                var now = DateTime.Now;
                var tz = TimeZoneInfo.Local.IsDaylightSavingTime(now) ?
                    TimeZoneInfo.Local.DaylightName : TimeZoneInfo.Local.StandardName;

                var fullApplyStatus = isFullApply ? "Yes" : "No";

                var content = new List<string>
                {
                    $"# Library Applied: {SelectedLibrary?.Name ?? "Unknown"}",
                    $"- Date: {now:yyyy-MM-dd HH:mm} {tz}",
                    $"- User: {AuthService.Instance.Session?.UserName}",
                    $"- Full Apply: {fullApplyStatus}",
                    "",
                    "## Files Applied:"
                };

                foreach (var file in selectedFiles)
                {
                    string reason;
                    // The order of these tests decides the label. A checked file that is neither
                    // skipped as read-only nor in appliedFiles is reported as identical, which
                    // also covers files whose write failed.
                    if (!file.IsChecked)
                        reason = "Skipped (unchecked by user)";
                    else if (skippedReadOnlyFiles.Contains(file.FileName))
                        reason = "Skipped (read-only file)";
                    else if (!appliedFiles.Contains(file.FileName))
                        reason = "Skipped (identical)";
                    else if (file.Status == SizLibraryFilesStatus.New)
                        reason = "New file created";
                    else
                        reason = "Overwritten";

                    content.Add($"- {file.FileName} – {reason}");
                }

                content.Add("");
                content.Add("---");
                content.Add("");

                // The entry is appended, so each apply adds a section separated by "---" and
                // earlier entries are kept.
                await File.AppendAllLinesAsync(logPath, content);
                _logger.LogInformation("LibraryApplicationLog.md updated at {Path}", logPath);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Failed to write LibraryApplicationLog.md");
                throw;
            }
        }

        /// <summary>
        /// Resolves the full destination path of a library file inside the job folder.
        /// </summary>
        /// <param name="fileName">The relative file name of the library file.</param>
        /// <returns>The full path of the file within the job folder.</returns>
        private string GetDestinationPath(string fileName)
        {
            // Resolves the job folder to an absolute path; an empty FolderPath falls back to the
            // process working directory. Every destination must stay under this base, so a file
            // name like "..\x.siz" or an absolute path throws instead of writing outside the
            // folder.
            var basePath = Path.GetFullPath(string.IsNullOrEmpty(FolderPath) ? "." : FolderPath);
            var destPath = Path.GetFullPath(Path.Combine(basePath, fileName));
            // The base is given a trailing separator before the prefix test, so a sibling folder
            // that shares the prefix is rejected. For example, "C:\Jobs\A1\f.siz" must not pass as
            // inside "C:\Jobs\A".
            var basePrefix = Path.EndsInDirectorySeparator(basePath) ? basePath : basePath + Path.DirectorySeparatorChar;

            // Comparison ignores case so the same folder reached through different letter casing
            // still matches.
            if (!destPath.StartsWith(basePrefix, StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException($"Library file '{fileName}' resolves outside the job folder.");

            return destPath;
        }

        /// <summary>
        /// Handles the 'Cancel' button click, closing the dialog without applying any changes.
        /// </summary>
        private void Cancel()
        {
            _logger.LogInformation("Apply library operation cancelled by user.");
            RequestClose.Invoke(ButtonResult.Cancel);
        }

        /// <summary>
        /// Called when the dialog is opened, performs any necessary initial actions, such as loading libraries.
        /// </summary>
        /// <param name="parameters">Parameters for the dialog instance.</param>
        public override async void OnDialogOpened(IDialogParameters parameters)
        {
            try
            {
                base.OnDialogOpened(parameters);
                await LoadLibrariesAsync();
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error during OnDialogOpened in OpenApplyLibraryViewModel.");
                await _dialogService.ShowErrorDialogAsync("Error during opening Apply Library dialog.");
            }
        }
    }
}
