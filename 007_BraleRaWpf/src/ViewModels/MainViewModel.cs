/*
 * Serves as the view model for the root window. It connects the job commands to the dialog,
 * spinner, auth, backup, sync and job-opening services, and it swaps eight view controls in and
 * out as job data changes. Every command that leaves or replaces the current job goes through
 * ResolveOwnershipDialogAsync first. That method backs the job up and then either relinquishes or
 * keeps ownership, and the open, upload and exit commands continue only when it returns Success.
 * The instance subscribes to the job data service, so OnJobDataChangedAsync receives load and
 * close events: it resolves the views on load and disposes them on close. At start-up it can offer
 * to restore a job left open.
 */
using System.Linq;
using System.Windows;
using System.Diagnostics;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Threading;

using Prism.Commands;
using Prism.Dialogs;
using Prism.Ioc;

using Microsoft.Win32;
using Microsoft.Extensions.Logging;

using BraleRa.Wpf.Infrastructure;
using BraleRa.Wpf.Infrastructure.Base;
using BraleRa.Wpf.Model;
using BraleRa.Wpf.Services;
using BraleRa.Wpf.Services.FolderWatcher;
using BraleRa.Wpf.Services.FileParser;
using BraleRa.Wpf.Services.PrismDialogService;
using BraleRa.Wpf.Views;
using BraleRa.Wpf.Enums;
using BraleRa.Wpf.Views.SizLibrary;
using BraleRa.Wpf.Exceptions;


namespace BraleRa.Wpf.ViewModels;

/// <summary>
/// Data context for our mainview, root view.
/// </summary>
public class MainViewModel : BaseViewModel, IJobDataListener
{
	// shared unlocking code for app version and update pages
	public async Task DefaultAppStartLoginAsync()
	{
		// The first delegate runs the restore-session check once login goes ahead. The second
		// shuts the application down directly, without the ownership prompt that the exit command
		// uses.
		await AuthService.Instance.LoginWithCancelCloseAppAsync(
			async _ => await InitializeWithWorkingDirectoryAsync(),
			_ => CloseApplication());
	}

	private static readonly string JobLocationsFile = "JobLocationsFile.json";
	/// <summary>
	/// This is the starting folder of the upload folder picker.
	/// </summary>
	private static readonly string DefaultWorkingFolder = @"C:\MBS";

	private readonly IDialogService _dialogService;
	private readonly IAuthService _authServiceInstance;
	private readonly INotificationService _notificationServiceInstance;
	private readonly IHttpService _httpServiceInstance;
	private readonly ISpinnerService _spinnerServiceInstance;
	private readonly IThreadingUiService _threadingUiServiceInstance;
	private readonly IJobDataService _jobDataService;
	private readonly IJobBackupService _backupService;
	private readonly IJobFolderSyncService _jobFolderSyncService;
	private readonly ISolrifenSettingService _solrifenSettingsService;
	private readonly IJobFolderWatcherManager _jobFolderWatcherManager;
	private readonly IFileChangeParsingManager _fileChangeParsingManager;
	private readonly IJobOpeningService _jobOpeningService;
	private readonly IFolderMoveService _folderMoveService;
	private readonly ILogger<MainViewModel> _logger;
	/// <summary>
	/// This field backs SelectedTabIndex. It is reset to 0 whenever a job is loaded or reset, so
	/// the first tab is shown.
	/// </summary>
	private int _selectedTabIndex;
	private WindowState _currentWindowState;
	/// <summary>
	/// Each of the eight view-control fields is filled on JobLoaded and set back to null on
	/// JobClosed, after its DataContext has been disposed.
	/// </summary>
	private UserControl? _jobViewControl;
	private UserControl? _tasksViewControl;
	private UserControl? _synchronizationViewControl;
	private UserControl? _drawingsViewControl;
	private UserControl? _bomViewControl;
	private UserControl? _bomEditorViewControl;
	private UserControl? _jobControlViewControl;
	private UserControl? _rulesViewControl;
	/// <summary>
	/// This field stays null until PopulateRecentFolders runs, and that method is only called when
	/// a WPF Application exists or a job event arrives.
	/// </summary>
	private List<string> _recentFolders;

	public ICommand AboutApplicationCommand { get; }
	public ICommand RunExternalToolCommand { get; }
	public ICommand CloseFolderCommand { get; }
	public ICommand CloseApplicationCommand { get; }
	public ICommand OpenJobCommand { get; }
	public ICommand FindJobCommand { get; }
	public ICommand OpenRecentFolderCommand { get; }

	/// <summary>
	/// Success means the caller may go on, either because no job is loaded or because the chosen
	/// ownership step completed. Canceled means the user pressed Cancel. Failed means the
	/// relinquish or remain-owner sequence returned false.
	/// </summary>
	private enum OwnershipDialogResult
	{
		Success,
		Canceled,
		Failed
	}

	/// <summary>
	/// Constructor to instansiate data context for our 
	/// mainview root element.
	/// </summary>
	public MainViewModel(
		IDialogService dialogService,
		IAuthService authService,
		INotificationService notificationService,
		IHttpService httpService,
		ISpinnerService spinnerService,
		IThreadingUiService threadingUiService,
		IJobDataService jobDataService,
		IPortalApi portalApi,
		IJobFolderSyncService jobFolderSyncService,
		ISolrifenSettingService solrifenSettingService,
		IJobFolderWatcherManager jobFolderWatcherManager,
		IFileChangeParsingManager fileChangeParsingManager,
		IJobOpeningService jobOpeningService,
		IFolderMoveService folderMoveService,
		ILogger<MainViewModel> logger,
		IJobBackupService backupService)
	{
		// Services
		_dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
		_authServiceInstance = authService ?? throw new ArgumentNullException(nameof(authService));
		_notificationServiceInstance = notificationService ?? throw new ArgumentNullException(nameof(notificationService));
		_httpServiceInstance = httpService ?? throw new ArgumentNullException(nameof(httpService));
		_spinnerServiceInstance = spinnerService ?? throw new ArgumentNullException(nameof(spinnerService));
		_threadingUiServiceInstance = threadingUiService ?? throw new ArgumentNullException(nameof(threadingUiService));
		_jobDataService = jobDataService ?? throw new ArgumentNullException(nameof(jobDataService));
		// Subscribing here routes job load and close events to OnJobDataChangedAsync for the
		// lifetime of this view model.
		_jobDataService.Subscribe(this);
		_jobFolderSyncService = jobFolderSyncService ?? throw new ArgumentNullException(nameof(jobFolderSyncService));
		_solrifenSettingsService = solrifenSettingService ?? throw new ArgumentNullException(nameof(solrifenSettingService));
		_jobFolderWatcherManager = jobFolderWatcherManager ?? throw new ArgumentNullException(nameof(jobFolderWatcherManager));
		_fileChangeParsingManager = fileChangeParsingManager ?? throw new ArgumentNullException(nameof(fileChangeParsingManager));
		_jobOpeningService = jobOpeningService ?? throw new ArgumentNullException(nameof(jobOpeningService));
		_folderMoveService = folderMoveService ?? throw new ArgumentNullException(nameof(folderMoveService));
		_logger = logger ?? throw new ArgumentNullException(nameof(logger)); // Injected logger
		_backupService = backupService ?? throw new ArgumentNullException(nameof(backupService));

		// Commands
		CloseApplicationCommand = new AsyncDelegateCommand(CloseApplicationAndResolveOwnershipAsync);
		UploadJobCommand = new AsyncDelegateCommand(UploadJobAsync);
		OpenJobCommand = new AsyncDelegateCommand(OpenJobAsync);
		FindJobCommand = new AsyncDelegateCommand(FindJobAsync);
		CloseFolderCommand = new AsyncDelegateCommand(CloseFolderAsync);
		// The tool runner is static, so the injected logger is captured in the lambda and passed
		// in on each execution.
		RunExternalToolCommand = new DelegateCommand<object?>(p => RunExternalTool(p, logger));
		AboutApplicationCommand = new AsyncDelegateCommand(OnOpenApplicationAbout);
		OpenRecentFolderCommand = new AsyncDelegateCommand<object?>(OpenRecentFolderAsync);

		// The constructor does not wait for this task. The restore prompt can therefore appear
		// after construction has returned.
		InitializeWithWorkingDirectoryAsync();

		// Without a running WPF Application, settings are not read: WindowState keeps its default
		// value and RecentFolders stays null.
		if (Application.Current != null)
		{
			_currentWindowState = _solrifenSettingsService.Settings.WindowState;
			PopulateRecentFolders();
		}
	}

	public UserControl? JobViewControl
	{
		get => _jobViewControl;
		set => SetProperty(ref _jobViewControl, value);
	}
	public UserControl? TasksViewControl
	{
		get => _tasksViewControl;
		set => SetProperty(ref _tasksViewControl, value);
	}
	public UserControl? SynchronizationViewControl
	{
		get => _synchronizationViewControl;
		set => SetProperty(ref _synchronizationViewControl, value);
	}
	public UserControl? DrawingsViewControl
	{
		get => _drawingsViewControl;
		set => SetProperty(ref _drawingsViewControl, value);
	}
	public UserControl? BOMViewControl
	{
		get => _bomViewControl;
		set => SetProperty(ref _bomViewControl, value);
	}
	public UserControl? BOMEditorViewControl
	{
		get => _bomEditorViewControl;
		set => SetProperty(ref _bomEditorViewControl, value);
	}
	public UserControl? JobControlViewControl
	{
		get => _jobControlViewControl;
		set => SetProperty(ref _jobControlViewControl, value);
	}
	public UserControl? RulesViewControl
	{
		get => _rulesViewControl;
		set => SetProperty(ref _rulesViewControl, value);
	}

	public List<string> RecentFolders
	{
		get => _recentFolders;
		set => SetProperty(ref _recentFolders, value);
	}

	private async Task OpenRecentFolderAsync(object? arg)
	{
		try
		{
			// The spinner covers the ownership prompt, the backup and the open. The finally block
			// releases it on every exit, including the early return when ownership is not
			// resolved.
			await _spinnerServiceInstance.Engage();

			if (await ResolveOwnershipDialogAsync() != OwnershipDialogResult.Success)
				return;

			await _authServiceInstance.ContinueIfLoggedInAsync(async () =>
			{
				// The command parameter must be a non-empty string path. Any other type becomes
				// null and ends in the error dialog.
				string? selectedFolder = arg as string;

				if (string.IsNullOrEmpty(selectedFolder))
				{
					await _dialogService.ShowErrorDialogAsync("Invalid folder path for recent job.");
					return;
				}

				// Only the last path segment is used as the job name. For example, C:\jobs\1234
				// opens the job named 1234.
				var folderName = Path.GetFileName(selectedFolder);

				var openResult = await _jobOpeningService.OpenJobByNameAsync(folderName);
				if (!openResult.Success)
				{
					await _dialogService.ShowErrorDialogAsync(openResult.ErrorMessage ?? "Failed to open recent job.");

					_logger.LogError("Failed to open recent job {FolderName}: {ErrorMessage}", folderName, openResult.ErrorMessage);
				}
			});
		}
		finally
		{
			await _spinnerServiceInstance.Release();
		}
	}

	private void PopulateRecentFolders()
	{
		// The settings list is copied into a new list, so the bound list only changes when this
		// method runs again.
		RecentFolders = _solrifenSettingsService.Settings.RecentlyUsedFolders.ToList();
	}

	private async Task CloseFolderAsync()
	{
		try
		{
			// The ownership result is not checked here. A Cancel choice simply leaves the job
			// loaded, while Relinquish and Remain Owner close it through ResetJobDataAsync.
			await ResolveOwnershipDialogAsync();
		}
		catch (Exception ex)
		{
			await _dialogService.ShowErrorDialogAsync($"Unable to close the job: {ex.Message}", ex);

			_logger.LogError(ex, "Error closing job");
		}
	}

	public int SelectedTabIndex
	{
		get => _selectedTabIndex;
		set => SetProperty(ref _selectedTabIndex, value);
	}

	public WindowState WindowState
	{
		get => _currentWindowState;
		set => SetProperty(ref _currentWindowState, value);
	}

	public ICommand UploadJobCommand { get; }

	public async Task UploadJobAsync()
	{
		// A loaded job must be resolved (backed up and either released or kept) before another job
		// can be uploaded.
		if (await ResolveOwnershipDialogAsync() != OwnershipDialogResult.Success)
			return;

		await _authServiceInstance.ContinueIfLoggedInAsync(UploadJobHelperAsync);
	}

	public async Task UploadJobHelperAsync()
	{
		var dialog = new OpenFolderDialog
		{
			FolderName = DefaultWorkingFolder
		};

		// ShowDialog returns a nullable bool, so both false and null count as cancel. The spinner
		// is engaged only after a folder has actually been chosen.
		if (dialog.ShowDialog(Application.Current.MainWindow) != true)
			return;

		await _spinnerServiceInstance.Engage();

		try
		{
			var result = await _jobOpeningService.UploadAndOpenJobAsync(dialog.FolderName);
			if (!result.Success)
			{
				await _dialogService.ShowErrorDialogAsync(result.ErrorMessage ?? "Unable to upload job.");

				_logger.LogError("Failed to upload job: {ErrorMessage}", result.ErrorMessage);
				return;
			}

			_logger.LogInformation("Successfully uploaded and opened job.");
		}
		finally
		{
			await _spinnerServiceInstance.Release();
		}
	}

	public async Task OpenJobAsync()
	{
		if (await ResolveOwnershipDialogAsync() != OwnershipDialogResult.Success)
			return;

		await _authServiceInstance.ContinueIfLoggedInAsync(async () =>
		{
			var openResult = await OpenJobWithSelectionDialogAsync();
			if (!openResult.Success)
			{
				await _dialogService.ShowErrorDialogAsync(openResult.ErrorMessage ?? "Failed to open job.");

				_logger.LogError("Failed to open job: {ErrorMessage}", openResult.ErrorMessage);
			}
		});
	}

	private async Task<BraleRa.Wpf.Model.JobOpenResult> OpenJobWithSelectionDialogAsync()
	{
		try
		{
			_logger.LogInformation("Opening job selection dialog");
			// Use dialog to select job folder
			var dialogResult = await _dialogService.ShowDialogAsync("FolderSelectionView");

			// Any button other than OK produces an error result, so OpenJobAsync shows "Job
			// selection was canceled." as an error dialog.
			if (dialogResult.Result != ButtonResult.OK)
			{
				_logger.LogInformation("Job selection dialog was canceled by user");
				return BraleRa.Wpf.Model.JobOpenResult.ErrorResult("Job selection was canceled.");
			}

			// Extract the job folder from the dialog parameters
			var selectedJobFolder = dialogResult.Parameters.GetValue<FolderModel>("JobFolder");
			if (selectedJobFolder == null)
			{
				return BraleRa.Wpf.Model.JobOpenResult.ErrorResult("No folder was selected.");
			}

			// Show spinner for opening job processing
			await _spinnerServiceInstance.Engage();

			// The call is awaited inside the try block, so a failure in the opening service is
			// caught below and turned into an error result rather than thrown to the command.
			return await _jobOpeningService.OpenJobByFolderIdAsync(selectedJobFolder.Id);
		}
		catch (Exception ex)
		{
			_logger.LogError(ex, "Error in job selection dialog");
			return BraleRa.Wpf.Model.JobOpenResult.ErrorResult($"Error opening job: {ex.Message}");
		}
		finally
		{
			await _spinnerServiceInstance.Release();
		}
	}

	private bool CheckIfJobFolderExists(string folderName)
	{
		// A job folder counts as present if a directory with that name exists under either of the
		// two fixed local roots.
		return Directory.Exists($@"C:\RALDEMEX_SOLD\{folderName}") ||
			   Directory.Exists($@"C:\RALDEMEX_ESTIMATING\{folderName}");
	}

	private async Task FindJobAsync()
	{
		try
		{
			await _dialogService.ShowDialogAsync("FindJobView");
		}
		catch (Exception ex)
		{
			_logger.LogError(ex, "Error showing Find Job dialog");
			await _dialogService.ShowErrorDialogAsync("Unable to open Find Job dialog.", ex);
		}
	}

	/// <summary>
	/// Resolves ownership of the current job folder as part of closing.
	/// Releases UI spinner 
	/// </summary>
	private async Task<OwnershipDialogResult> ResolveOwnershipDialogAsync()
	{
		// With no job number (null data, or a null or empty number), there is nothing to resolve,
		// so Success is returned and no prompt or backup happens.
		if (string.IsNullOrEmpty(_jobDataService.Data?.JobNumber))
			return OwnershipDialogResult.Success;

		var tcs = new TaskCompletionSource<OwnershipDialogResult>(
			TaskCreationOptions.RunContinuationsAsynchronously);

		var result = await _dialogService.ShowConfirmDialogAsync(
			new ConfirmDialogParameters(
				"Folder Ownership",
				"You are currently the owner of this folder. Do you want to:",
				new List<DialogButtonOption>
				{
					new DialogButtonOption("Relinquish Ownership", ButtonResult.OK),
					new DialogButtonOption("Remain Owner", ButtonResult.Ignore),
					new DialogButtonOption("Cancel", ButtonResult.Cancel)
				}));

		// A backup runs for both Relinquish and Remain Owner, before the ownership step. Cancel
		// skips the backup entirely.
		if (result.Result != ButtonResult.Cancel)
		{
			var jobNumber = _jobDataService.Data?.JobNumber ?? "Job";
			var customerName = _jobDataService.Data?.CustomerName ?? "Customer";

			await _spinnerServiceInstance.Engage();

			try
			{
				var (status, malformedFiles) = await _backupService.BackupAsync(jobNumber, customerName);

				string message;

				switch (status)
				{
					case BackupStatus.Success:
						message = $"Backup completed successfully for job {jobNumber}.";
						_logger.LogInformation(message);
						await _notificationServiceInstance.ShowMessageAsync(message);
						break;

					case BackupStatus.PartialSuccess:
						// File names are upper-cased and comma-joined. For example, a.dwg and
						// b.csv give "Backup completed with 2 issue(s). Problematic file(s):
						// A.DWG, B.CSV."
						var problemFileNames = string.Join(", ", malformedFiles.Select(f => f.ToUpper()));
						message = $"Backup completed with {malformedFiles.Count} issue(s). " +
						          $"Problematic file(s): {problemFileNames}.";

						await _notificationServiceInstance.ShowMessageAsync(message);
						
						_logger.LogInformation(message);
						break;

					// A failed backup only shows a notification. No error is logged, and the
					// ownership step below still runs.
					case BackupStatus.Failed:
						await _notificationServiceInstance.ShowMessageAsync("Backup Failed.");
						break;
				}
			}
			finally
			{
				await _spinnerServiceInstance.Release();
			}
		}

		// OK maps to relinquishing and Ignore maps to remaining owner. In both cases a false
		// result becomes Failed, and callers then stop.
		if (result.Result == ButtonResult.OK)
		{
			bool relinquished = await ResolveOwnershipDialogResultAsync(relinquishOwnership: true);
			tcs.TrySetResult(relinquished ? OwnershipDialogResult.Success : OwnershipDialogResult.Failed);
		}
		else if (result.Result == ButtonResult.Ignore)
		{
			bool markedAway = await ResolveOwnershipDialogResultAsync(relinquishOwnership: false);
			tcs.TrySetResult(markedAway ? OwnershipDialogResult.Success : OwnershipDialogResult.Failed);
		}
		else
		{
			tcs.SetResult(OwnershipDialogResult.Canceled);
		}

		// The result is always set just above, before this await, so the awaited task has already
		// completed when it is returned.
		return await tcs.Task;
	}

	public async Task<bool> ResolveOwnershipDialogResultAsync(bool relinquishOwnership)
	{
		// Move the folder (UNC -> established hidden dir) early to prevent changes. 
		// Track the undo explicitly
		var stack = new Stack<Func<Task>>();
		bool success = false;
		bool spinnerEngaged = false;

		try
		{
			// A missing folder path throws inside the try block, so it reaches the rollback path
			// with an empty stack and returns false after the error dialog.
			var originalPath = _jobDataService.FolderPath 
			   ?? throw new InvalidOperationException("JobDataService FolderPath is missing.");

			// The hidden path keeps the job folder's own name under C:\MBS\.solrifen, e.g.
			// \\server\jobs\1234 becomes C:\MBS\.solrifen\1234. If the move fails, nothing has been
			// changed yet and the close stops with false.
			var hiddenPath = Path.Combine(@"C:\MBS\.solrifen", Path.GetFileName(originalPath));
			// The folder is moved before the spinner is engaged, so a refused move returns false
			// without touching the spinner or showing an error.
			if (!await _folderMoveService.MoveFolderAsync(originalPath, hiddenPath))
				return false;

			// Push undo for folder move
			stack.Push(() => _folderMoveService.MoveFolderAsync(hiddenPath, originalPath));

			await _spinnerServiceInstance.Engage();
			spinnerEngaged = true;

			if (relinquishOwnership)
			{
				// Begin sync (now operating on hidden folder)
				try
				{
					// The sync reads the folder at its hidden location. A FileSyncException gets
					// its own error dialog and is rethrown, so the general rollback below also
					// runs and the folder is moved back.
					await _jobFolderSyncService.PerformSyncAsync(useHiddenFolder: true);
				}
				catch (FileSyncException ex)
				{
					await _dialogService.ShowErrorDialogAsync(ex.Message, ex);

					throw;
				}

				var unlocked = await _jobFolderSyncService.UnlockFolderAsync();
				// A false unlock is turned into an exception so that it takes the same rollback
				// path as a failed sync.
				if (!unlocked)
					throw new InvalidOperationException($"Unable to relinquish folder ownership.");
			}
			else
			{
				// remain owner
				await _notificationServiceInstance.ShowMessageAsync(
					$"Folder remains owned by {AuthService.Instance.Session.UserName}.");
				_logger.LogInformation("User chose to remain owner.");
			}

			// Only reset local job data after sync + unlock are complete
			await ResetJobDataAsync();
			success = true;
			return true;
		}
		catch (Exception ex)
		{
			if (spinnerEngaged)
			{
				// The flag is cleared after releasing here, so the finally block does not release
				// the spinner a second time.
				await _spinnerServiceInstance.Release();
				spinnerEngaged = false;
			}

			_logger.LogError(ex, "Close job sequence failed; starting rollback.");

			await _dialogService.ShowErrorDialogAsync("Unable to close job. Restoring previous state.", ex);

			// Each undo step is attempted even if an earlier one throws. A failing step is only
			// logged.
			while (stack.TryPop(out var undo))
			{
				try
				{
					await undo();

					_logger.LogInformation("Undo completed.");
				}
				catch (Exception undoEx)
				{
					_logger.LogError(undoEx, "Rollback step failed. Manual intervention may be required.");
				}
			}

			return false;
		}
		finally
		{
			if (spinnerEngaged)
				await _spinnerServiceInstance.Release();

			if (success)
				_logger.LogInformation("Job closed successfully.");
			else
				_logger.LogInformation("Job close aborted.");
		}
	}

	private async Task ResetJobDataAsync()
	{
		// Closing through the job data service raises the JobClosed event, which reaches
		// OnJobDataChangedAsync and disposes the tab views.
		await _jobDataService.CloseAsync();
		SelectedTabIndex = 0;
	}

	/// <summary>
	/// For closing me or X button
	/// </summary>
	private async Task CloseApplicationAndResolveOwnershipAsync()
	{
		// Exiting stops when the user cancels or when backup and ownership fail, which keeps the
		// window open with the job still loaded.
		if (await ResolveOwnershipDialogAsync() != OwnershipDialogResult.Success)
			return;

		CloseApplication();
	}

	private void CloseApplication()
	{
		 // Run on UI thread to avoid cross thread exceptions.
		_threadingUiServiceInstance.Run(() =>
		{
			_logger.LogInformation("Application closing.");

			// Shutdown is called on the current Application, so it needs a running WPF
			// application.
			Application.Current.Shutdown();
		});
	}

	public async Task OnOpenApplicationAbout()
	{
		await _dialogService.ShowDialogAsync("AboutView");
	}

	private static void RunExternalTool(object? parameter, ILogger logger)
	{
		string? path = parameter?.ToString();
		// A null, empty or non-existent path is ignored silently, with no dialog and no log entry.
		if (string.IsNullOrEmpty(path))
		{
			return;
		}

		// Check if the file exists
		if (!File.Exists(path))
		{
			return;
		}

		logger.LogInformation($"{parameter?.ToString()} was opened by external tool.");

		// Run the corresponding external tool
		Process.Start("explorer", $"\"{path}\""); // Wrap the path in quotes directly
	}

	/// <summary>
	/// Loads working folder when Solrifen app is started
	/// </summary>
	public async Task InitializeWithWorkingDirectoryAsync()
	{
		// Restoring is offered only when a current job folder is saved in settings, a session
		// exists, and a folder with that name exists under one of the two local roots. Otherwise
		// the method returns silently.
		if (_solrifenSettingsService?.Settings?.CurrentJobFolder == null ||
			AuthService.Instance.Session == null ||
			!CheckIfJobFolderExists(_solrifenSettingsService.Settings.CurrentJobFolder.Name))
			return;

		var result = await _dialogService.ShowConfirmDialogAsync(
			new ConfirmDialogParameters("Confirm",
				$"{_solrifenSettingsService.Settings.CurrentJobFolder.Name} was not closed gracefully. Restore session?",
				new List<DialogButtonOption>
				{
					new DialogButtonOption(ButtonIDs.CONTINUE, ButtonResult.OK),
					new DialogButtonOption("Cancel", ButtonResult.Cancel)
				}));

		if (result.Result == ButtonResult.OK)
		{
			// InvokeAsync with an async lambda yields a dispatcher operation whose result is the
			// lambda's task. The double await waits for that inner task, so the method returns
			// only after the restore and spinner release have finished.
			await await Application.Current.Dispatcher.InvokeAsync(async () =>
			{
				await _spinnerServiceInstance.Engage();

				try
				{
					var openResult = await _jobOpeningService.RestoreJobFromStateAsync(
				   _solrifenSettingsService.Settings.CurrentJobFolder.Name, _solrifenSettingsService.Settings.CurrentJobFolder.SoldType);

					if (!openResult.Success)
					{
						await _dialogService.ShowErrorDialogAsync(openResult.ErrorMessage ?? "Failed to restore job session.");

						_logger.LogError("Failed to restore job session: {ErrorMessage}", openResult.ErrorMessage);
					}
				}
				finally
				{
					await _spinnerServiceInstance.Release();
				}
			});
		}
	}

	/// <summary>
	/// These computed properties read straight from the job data service and have no backing
	/// fields. OnJobDataChangedAsync must therefore raise their change notifications explicitly.
	/// </summary>
	public JobDataModel JobData => _jobDataService.Data;
	/// <summary>
	/// An empty job number counts as loaded here, while the ownership prompt treats it as no job.
	/// </summary>
	public bool JobLoaded => _jobDataService.Data?.JobNumber != null;
	public string? JobNumber => _jobDataService.Data?.JobNumber;
	public string? CustomerName => _jobDataService.Data?.CustomerName;
	/// <summary>
	/// With job number 1234 and no customer name, this gives "1234 " with a trailing space, because
	/// concatenating null adds nothing.
	/// </summary>
	public string? JobTitle => string.IsNullOrEmpty(JobNumber) ? string.Empty : JobNumber + " " + CustomerName;

	/// <summary>
	/// Signals a job has been opened, creates view models for tabset
	/// </summary>
	public async Task OnJobDataChangedAsync(JobDataChangedEventArgs e)
	{
		_logger.LogInformation("Job event {ChangeType} for {JobNumber}", e.ChangeType, _jobDataService.Data?.JobNumber);

		// The eight views are resolved from the Prism container and assigned to the bound
		// properties. The tab index is reset so the first tab shows.
		if (e.ChangeType == JobDataChangeType.JobLoaded)
		{
			var container = ContainerLocator.Container;
			JobViewControl = container.Resolve<JobView>();
			TasksViewControl = container.Resolve<TasksView>();
			SynchronizationViewControl = container.Resolve<SyncView>();
			DrawingsViewControl = container.Resolve<DrawingsView>();
			BOMViewControl = container.Resolve<BOMView>();
			BOMEditorViewControl = container.Resolve<BOMEditorView>();
			RulesViewControl = container.Resolve<RulesView>();
			JobControlViewControl = container.Resolve<JobControlView>();
			SelectedTabIndex = 0;
		}

		if (e.ChangeType == JobDataChangeType.JobClosed)
			CloseJob();

		RaisePropertyChanged(nameof(JobData));
		RaisePropertyChanged(nameof(JobLoaded));
		RaisePropertyChanged(nameof(JobNumber));
		RaisePropertyChanged(nameof(CustomerName));
		RaisePropertyChanged(nameof(JobTitle));

		// Update recents list on load, close, and save-as-job events.
		PopulateRecentFolders();
	}

	/// <summary>
	/// Null entries are skipped. A failing Dispose is logged with the object's type, and the
	/// remaining items are still disposed.
	/// </summary>
	private void DisposeAndUnsubscribe(params IDisposable?[] items)
	{
		foreach (var i in items)
		{
			if (i != null)
			{
				try
				{ 
					i.Dispose(); 
				}
				catch (Exception ex)
				{
					_logger.LogError(ex, "Dispose failed for {ViewModelType}", i.GetType().FullName);
				}
			}
		}
	}

	private void CloseJob()
	{
		// DataContexts are disposed before the controls are nulled, because clearing the
		// properties first would lose the only references to them here.
		DisposeAndUnsubscribe(
		JobViewControl?.DataContext as IDisposable,
		TasksViewControl?.DataContext as IDisposable,
		SynchronizationViewControl?.DataContext as IDisposable,
		DrawingsViewControl?.DataContext as IDisposable,
		BOMViewControl?.DataContext as IDisposable,
		BOMEditorViewControl?.DataContext as IDisposable,
		RulesViewControl?.DataContext as IDisposable,
		JobControlViewControl?.DataContext as IDisposable
	);

		JobViewControl = null;
		TasksViewControl = null;
		SynchronizationViewControl = null;
		DrawingsViewControl = null;
		BOMViewControl = null;
		BOMEditorViewControl = null;
		RulesViewControl = null;
		JobControlViewControl = null;

		_logger.LogInformation("Job disposed, Job specific state cleared on Job Closed.");
	}

}
