/*
 * Keeps a grid-ready list of the job folder's DXF files, filters it with a search box, lets the
 * user select files with checkboxes and opens viewer and print dialogs for them. LoadFilesAsync
 * copies clones of the synchronised files whose extension is .dxf into DrawingFiles on the UI
 * thread and rebuilds the filtered view. It runs on an explicit refresh, from GetDataAsync, when
 * the sync service reports completion and when job properties change. The select commands set each
 * file's IsSelected and record a FileSelectedMode, and CheckedAll mirrors the selection as true,
 * false or null for a mix. The constructor subscribes to both services, and Dispose must be called
 * to unsubscribe.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using BraleRa.Wpf.Converters;
using BraleRa.Wpf.Extensions;
using BraleRa.Wpf.Infrastructure.Base;
using BraleRa.Wpf.Model;
using BraleRa.Wpf.Services;
using BraleRa.Wpf.Services.PrismDialogService;
using ALTENOR.Common.Services;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Dialogs;
namespace BraleRa.Wpf.ViewModels;

public class DrawingsViewModel : BaseViewModel, IJobFolderSyncListener, IJobDataListener
{
    #region Fields

    private readonly IThreadingUiService _threadingUiService;
    private readonly ISpinnerService _spinnerService;
    private readonly INotificationService _notificationService;
    private readonly IJobDataService _jobDataService;
    private readonly Prism.Dialogs.IDialogService _dialogService;
    private readonly IJobFolderSyncService _jobFolderSyncService;
    private readonly IFileSyncWhitelistService _fileSyncWhitelistService;
    private readonly ILogger<DrawingsViewModel> _logger;
    private DrawingPrintViewModel? _drawingPrintViewModel;

    private const string DxfExtension = ".dxf";

    #endregion

    #region Properties

    private ObservableCollection<FileModel> _drawingFiles = new ObservableCollection<FileModel>();

    private string? _searchText;

    /// <summary>
    /// Records which button last set the selection; it is written by the select commands and passed
    /// to the print dialog, which names the combined PDF after it.
    /// </summary>
    private FileSelectedMode _fileSelectedMode;
    #endregion

    /// <summary>
    /// Property DrawingFiles
    /// </summary>
    public ObservableCollection<FileModel> DrawingFiles
    {
        // If the field was ever set to null, the getter puts a fresh empty collection in its
        // place, so callers can enumerate it without null checks.
        get => _drawingFiles ??= [];
        set => SetProperty(ref _drawingFiles, value);
    }

    /// <summary>
    /// Default WPF view over _drawingFiles; each load replaces it and gives it the search filter
    /// again.
    /// </summary>
    private ICollectionView? _drawingFilesView;

    /// <summary>
    /// Tri-state value of the header checkbox: true when all files are selected, false when none
    /// are, null when mixed.
    /// </summary>
    private bool? _checkedAll = false;

    public DrawingsViewModel(
        IJobFolderSyncService jobFolderSyncService,
        IThreadingUiService threadingUiService,
        IJobDataService jobDataService,
        ISpinnerService spinnerService,
        INotificationService notificationService,
        IFileSyncWhitelistService fileSyncWhitelistService,
        ILogger<DrawingsViewModel> logger,
        IDialogService dialogService)
    {

        _jobFolderSyncService = jobFolderSyncService ?? throw new ArgumentNullException(nameof(jobFolderSyncService));

        _threadingUiService = threadingUiService ?? throw new ArgumentNullException(nameof(threadingUiService));

        _spinnerService = spinnerService ?? throw new ArgumentNullException(nameof(spinnerService));

        _notificationService = notificationService ?? throw new ArgumentNullException(nameof(notificationService));

        _jobDataService = jobDataService ?? throw new ArgumentNullException(nameof(jobDataService));

        _fileSyncWhitelistService = fileSyncWhitelistService ?? throw new ArgumentNullException(nameof(fileSyncWhitelistService));

        _dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));

        // Registers for job data and folder sync callbacks; Dispose removes both registrations.
        _jobDataService.Subscribe(this);

        _jobFolderSyncService.Subscribe(this);

        _logger = logger ?? throw new ArgumentNullException(nameof(logger));

        ViewCommand = new AsyncDelegateCommand<FileModel?>(OnViewFileAsync);
        CreatePdfCommand = new AsyncDelegateCommand(OnCreatePdfExecuteAsync);
        SelectDrawingsCommand = new DelegateCommand(OnSelectDrawingsExecute);
        SelectApprovalsCommand = new DelegateCommand(OnSelectApprovalsExecute);
        CheckCommand = new DelegateCommand(OnCheck);
        CheckAllCommand = new DelegateCommand(CheckAllCommandMethod);
        RefreshFilesCommand = new AsyncDelegateCommand(OnRefreshFilesAsync);
    }

    /// <summary>
    /// Asks the sync service to refresh, reloads the DXF list and confirms with a message; any
    /// failure is shown in an error dialog and logged instead of propagating.
    /// </summary>
    private async Task OnRefreshFilesAsync()
    {
        try
        {
            await _spinnerService.Engage(nameof(OnRefreshFilesAsync));
            await _jobFolderSyncService.RefreshFilesAsync(false);
            await LoadFilesAsync();
            await _notificationService.ShowMessageAsync("Files are refreshed.");
        }
        catch (Exception e)
        {
            await _dialogService.ShowErrorDialogAsync("Error occurred while refreshing files", e);
            _logger.LogError(e, "Error occurred while refreshing files");
        }
        finally
        {
            // Released in finally with the same key used to engage it, so the spinner clears even
            // when the refresh fails.
            await _spinnerService.Release(nameof(OnRefreshFilesAsync));
        }
    }

    /// <summary>
    /// When the header checkbox is in the mixed (null) state, this sets it to false, and the
    /// CheckedAll setter then deselects every file; a true or false value is left as it is.
    /// </summary>
    private void CheckAllCommandMethod()
    {
        if (!CheckedAll.HasValue)
            CheckedAll = false;
    }
    #region ICommands
    public System.Windows.Input.ICommand ViewCommand { get; }
    public System.Windows.Input.ICommand CreatePdfCommand { get; }
    public System.Windows.Input.ICommand SelectDrawingsCommand { get; }
    public System.Windows.Input.ICommand SelectApprovalsCommand { get; }
    public System.Windows.Input.ICommand CheckCommand { get; }
    public System.Windows.Input.ICommand CheckAllCommand { get; }
    public System.Windows.Input.ICommand RefreshFilesCommand { get; }
    #endregion

    /// <summary>
    /// Property DrawingFilesView
    /// </summary>
    public ICollectionView? DrawingFilesView
    {
        get => _drawingFilesView;
        private set => SetProperty(ref _drawingFilesView, value);
    }


    /// <summary>
    /// Property CheckedAll
    /// </summary>
    public bool? CheckedAll
    {
        get => _checkedAll;
        set
        {
            SetProperty(ref _checkedAll, value);
            // Runs even when SetProperty reports no change; a null value leaves the individual
            // selections untouched, so assigning a computed mixed state does not alter them.
            CheckUnCheckAllFiles(value);
        }
    }

    /// <summary>
    /// Property SearchText to filter DrawingFilesView based on Name or ModifiedBy.
    /// </summary>
    public string? SearchText
    {
        get => _searchText;
        set
        {
            // The filter is re-run only when the text actually changes.
            if (SetProperty(ref _searchText, value))
            {
                DrawingFilesView?.Refresh();
            }
        }
    }


    /// <summary>
    /// Update the selection state of the items in the GridControl based on the header checkbox.
    /// </summary>
    private void CheckUnCheckAllFiles(bool? isChecked)
    {
        if (!isChecked.HasValue)
            return;

        foreach (var fileModel in DrawingFiles)
        {
            fileModel.IsSelected = isChecked.Value;
        }
    }

    #region OnExecuteCommands


    /// <summary>
    /// Called when Approvals button is clicked.
    /// </summary>
    public void OnSelectApprovalsExecute()
    {
        _fileSelectedMode = FileSelectedMode.AllApproved;
        foreach (var fileModel in DrawingFiles)
        {
            // The selection is replaced, not added to: any file the whitelist does not approve is
            // deselected.
            fileModel.IsSelected = _fileSyncWhitelistService.IsFileApproved(fileModel.Name);
        }

        // Recomputes the header state from the new selection; for example, 2 approved files out of
        // 3 gives null.
        CheckedAll = SetCheckedAllChecked();
    }

    /// <summary>
    /// Called when Drawings button is clicked.
    /// </summary>
    private void OnSelectDrawingsExecute()
    {
        _fileSelectedMode = FileSelectedMode.AllDrawings;
        foreach (var fileModel in DrawingFiles)
        {
            fileModel.IsSelected = _fileSyncWhitelistService.IsFileDrawing(fileModel.Name);
        }

        CheckedAll = SetCheckedAllChecked();
    }

    /// <summary>
    /// Called when Check button is clicked.
    /// </summary>
    private void OnCheck()
    {
        // Leaves each file's IsSelected as it is, marks the mode Random and only recomputes the
        // header state.
        _fileSelectedMode = FileSelectedMode.Random;
        CheckedAll = SetCheckedAllChecked();
    }

    /// <summary>
    /// Sets the state of the "All" checkbox based on the selection of all files in the grid.
    /// </summary>
    private bool? SetCheckedAllChecked()
    {
        // An empty list satisfies All, so it yields true.
        if (DrawingFiles.All(a => a.IsSelected)) return true;

        if (DrawingFiles.All(a => !a.IsSelected)) return false;

        return null;
    }

    #endregion

    #region OnExecutes

    /// <summary>
    /// Called view print pdf drawing 
    /// </summary>
    private async Task OnCreatePdfExecuteAsync()
    {
        // Stops with a message before any dialog opens when nothing is selected.
        if (!_drawingFiles.Any(f => f.IsSelected))
        {
            await _notificationService.ShowMessageAsync("Please select at least one file to create a PDF.");
            return;
        }

        // Selected files without a path are dropped, so the dialog can receive fewer paths than
        // were ticked. The query is not materialised, so it is evaluated whenever the dialog
        // enumerates it.
        var selectedFiles = _drawingFiles
            .Where(f => f.IsSelected && !string.IsNullOrEmpty(f.Path))
            .Select(c => c.Path.ToString())
            .AsEnumerable();

        // The print dialog reads the paths and the selection mode under these keys.
        DialogParameters openParameters = new DialogParameters()
        {
            { "DrawingFiles", selectedFiles},
            { "FileSelectedMode", _fileSelectedMode }
        };

        await _dialogService.ShowDialogAsync("DrawingPrintView", openParameters);
    }

    /// <summary>
    /// Resolves an employee id to a display name through EmployeeIdToFullNameConverter, which is
    /// created anew on each call; only the search filter uses it.
    /// </summary>
    private string ConvertModifiedByToFullName(Guid modifiedBy)
    {
        var converter = new EmployeeIdToFullNameConverter();
        var fullName = converter.Convert(modifiedBy, typeof(string), null!, CultureInfo.CurrentCulture)?.ToString();

        return fullName;
    }

    private async Task OnViewFileAsync(FileModel? file)
    {
        // The viewer gets the whole DrawingFiles list, not only the rows that pass the search
        // filter.
        var openParameters = new DialogParameters
        {
            { "DrawingFiles", DrawingFiles },
            { "AllowResize", true }
        };

        // Without a file no default is passed, and DxfViewModel.OnDialogOpened initialises its
        // list only when both keys are present.
        if (file != null)
        {
            openParameters.Add("DefaultDrawingFile", file);
        }

        await _dialogService.ShowDialogAsync("DxfView", openParameters);
    }

    #endregion

    #region Methods

    public async Task GetDataAsync()
    {
        await LoadFilesAsync();
    }

    /// <summary>
    /// Handles the completion of the synchronization process.
    /// </summary>
    private async Task LoadFilesAsync()
    {
        // Get all files managed by the synchronization service and filter for DXF files
        var files = _jobFolderSyncService.Files
            .Where(f => Path.GetExtension(f.Name).Equals(DxfExtension, StringComparison.InvariantCultureIgnoreCase))
            .Select(f => f.Clone())
            .ToList();

        // Update the primary collection with the synchronized files
        if (files is { Count: > 0 })
        {
            // Both clear and refill go through the UI-thread service because the collection is
            // bound to the grid.
            await _threadingUiService.RunAsync(() => { _drawingFiles?.Clear(); _drawingFiles?.InsertRange(files); });
        }
        else
        {
            // With no DXF files the list is only cleared.
            await _threadingUiService.RunAsync(() => { _drawingFiles?.Clear(); });
        }

        // GetDefaultView returns the collection's default view, and the filter is assigned again
        // after every load.
        DrawingFilesView = CollectionViewSource.GetDefaultView(_drawingFiles);
        if (DrawingFilesView != null)
        {
            DrawingFilesView.Filter = (FilterDrawingFiles);
        }

        // Notify UI of changes
        RaisePropertyChanged(nameof(DrawingFiles));
        RaisePropertyChanged(nameof(DrawingFilesView));
    }

    /// <summary>
    /// Non-FileModel items are hidden, and a blank search shows every file.
    /// </summary>
    private bool FilterDrawingFiles(object item)
    {
        if (item is not FileModel fileModel)
        {
            return false;
        }

        if (string.IsNullOrWhiteSpace(SearchText))
        {
            return true;
        }

        // Matches the search text in the file name, or in the modifier's full name when a modifier
        // id is set, ignoring case in both; for example, "plan" shows "FloorPlan.dxf".
        return fileModel.Name.Contains(SearchText, StringComparison.OrdinalIgnoreCase) ||
               (fileModel.ModifiedBy != Guid.Empty && ConvertModifiedByToFullName(fileModel.ModifiedBy)
                   .Contains(SearchText, StringComparison.OrdinalIgnoreCase));
    }
    #endregion
    public async Task OnSyncCompletedAsync()
    {
        await LoadFilesAsync();
    }

    /// <summary>
    /// Individual property updates from the sync service need no reload here.
    /// </summary>
    public Task OnJobFolderSyncPropertyUpdatedAsync(string name)
    {
        return Task.CompletedTask;
    }

    public async Task OnJobDataChangedAsync(JobDataChangedEventArgs e)
    {
        // Only property changes of the job trigger a reload; other change types are ignored.
        if (e.ChangeType == JobDataChangeType.PropertiesChanged)
        {
            await LoadFilesAsync();
        }
    }

    /// <summary>
    /// Undoes the two subscriptions made in the constructor before the base cleanup.
    /// </summary>
    public override void Dispose()
    {
        _jobDataService?.UnSubscribe(this);
        _jobFolderSyncService.UnSubscribe(this);

        base.Dispose();
    }
}
