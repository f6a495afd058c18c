/*
 * Backs a folder picker that loads the server's folders, filters them by typed text, and downloads
 * a chosen folder to a local root picked by its sold type. GetFoldersAsync maps the server list
 * into FolderChoices, whose setter makes the view re-read FolderChoicesView, which attaches
 * FilterItems to the collection's default view. Setting FilterFolders copies its text into
 * SearchText, which drives the search and clear icons. The DXF command instead pulls only a
 * folder's .dxf files into a fresh temp folder and hands them to a DxfViewModel. Each long
 * operation engages the spinner under its method name and releases it in finally, and every local
 * path goes through GetPathWithin so a name cannot leave its base directory.
 */
using BraleRa.Wpf.Infrastructure.Base;
using BraleRa.Wpf.Model;
using BraleRa.Wpf.Services;
using ALTENOR.Common.Dto;
using ALTENOR.Common.Enums;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Dialogs;
using Prism.Events;
using Prism.Ioc;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Windows.Data;
using System.Windows.Input;

namespace BraleRa.Wpf.ViewModels;

public class OnlineFolderSelectionViewModel : BaseViewModel
{
    private readonly IHttpService _httpServiceInstance;
    private readonly ISpinnerService _spinnerServiceInstance;
    private readonly IBrowserService _browserService;
    private readonly ILogger<OnlineFolderSelectionViewModel> _logger;
    private readonly INotificationService _notificationServiceInstance;
    private readonly IDialogService _dialogService;
    private readonly AutoMapper.IMapper _mapper;
    /// <summary>
    /// Filter text for the folder list; null or empty shows every folder.
    /// </summary>
    private string _filterFolders;
    private string _searchText;
    private ObservableCollection<FolderModel> _folderChoices;

    public OnlineFolderSelectionViewModel(INotificationService notificationServiceInstance, IHttpService httpServiceInstance, ISpinnerService spinnerServiceInstance, IBrowserService browserService, ILogger<OnlineFolderSelectionViewModel> logger, IDialogService dialogService, AutoMapper.IMapper mapper)
    {
        _httpServiceInstance = httpServiceInstance ?? throw new ArgumentNullException(nameof(httpServiceInstance));
        _spinnerServiceInstance = spinnerServiceInstance ?? throw new ArgumentNullException(nameof(spinnerServiceInstance));
        _browserService = browserService ?? throw new ArgumentNullException(nameof(browserService));
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _notificationServiceInstance = notificationServiceInstance ?? throw new ArgumentNullException(nameof(notificationServiceInstance));
        _dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
        _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
        ClearSearchCommand = new DelegateCommand(ClearSearch);
        OpenDxfFileViewerCommand = new AsyncDelegateCommand<object>(OpenDxfFileViewerAsync);
        OpenJobSheetQuoteUrlCommand = new DelegateCommand<string>(OpenJobSheetQuoteUrl);
    }

    public ICommand ClearSearchCommand { get; }

    public ICommand OpenDxfFileViewerCommand { get; }

    public ICommand OpenJobSheetQuoteUrlCommand { get; }

    private void OpenJobSheetQuoteUrl(string url) => _browserService.VisitUrl(url);

    /// <summary>
    /// Any parameter that is not a FolderModel is ignored. The method empties or creates
    /// %TEMP%\&lt;folder name&gt;, fetches the folder's file list, batch-downloads only the .dxf
    /// files there, clears read-only flags, and passes the files to a DxfViewModel with the first
    /// one selected.
    /// </summary>
    private async Task OpenDxfFileViewerAsync(object obj)
    {
        if (obj is not FolderModel folder)
        {
            return;
        }

        try
        {
            await _spinnerServiceInstance.Engage(nameof(OpenDxfFileViewerAsync));
            // GetPathWithin throws for a folder name that resolves outside the temp directory, and
            // the catch below reports it.
            var folderPath = GetPathWithin(Path.GetTempPath(), folder.Name);
            // Deleting an existing folder first leaves it holding only this download.
            if (Directory.Exists(folderPath))
            {
                DeleteFolder(folderPath);
            }

            Directory.CreateDirectory(folderPath);
            // The endpoint is built by replacing the placeholder with the folder's Id.
            var filesFromServer = await _httpServiceInstance.GetAsync<IList<FileDto>>("files/{folderid}".Replace("{folderid}", folder.Id.ToString()));
            // The extension test ignores case, so "PART.DXF" is kept, while "a.dxf.bak" has
            // extension ".bak" and is dropped. Each file gets its target path before anything is
            // downloaded.
            var dxfFiles = filesFromServer.Where(f => Path.GetExtension(f.Name).Equals(".dxf", StringComparison.InvariantCultureIgnoreCase)).Select(file =>
            {
                var mapperFile = _mapper.Map<FileModel>(file);
                mapperFile.Path = GetPathWithin(folderPath, file.Name);
                mapperFile.RefreshLocalFileMetadata();
                return mapperFile;
            }).ToArray();
            var downloadFilesDto = new DownloadFilesDto
            {
                FileIds = dxfFiles.Select(f => f.Id).ToList()
            };
            // No request is sent for a folder without DXF files; the viewer is still initialized,
            // with an empty array and a null selection.
            if (dxfFiles.Any())
                await _httpServiceInstance.DownloadFilesBatchAsync(downloadFilesDto, folderPath);

            foreach (var file in dxfFiles)
            {
                var filename = GetPathWithin(folderPath, file.Name);
                // Assigning Normal replaces every attribute. Clearing read-only lets the next
                // DeleteFolder of this temp folder remove the file, since FileInfo.Delete throws
                // on read-only files.
                if (File.Exists(filename) && (File.GetAttributes(filename) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    File.SetAttributes(filename, FileAttributes.Normal);
                }
                file.Path = filename;
                // Refreshed a second time because the file now exists on disk after the download.
                file.RefreshLocalFileMetadata();
            }

            var dxfViewModel = App.Services.GetRequiredService<DxfViewModel>();
            dxfViewModel.Initialize(dxfFiles, dxfFiles?.FirstOrDefault());
        }
        catch (Exception ex)
        {
            // The cast cannot fail here: non-FolderModel input returns before the try.
            _logger.LogError(ex, $"Error in opening DXF file viewer for folder {((FolderModel)obj).Name}");
            await _dialogService.ShowErrorDialogAsync($"Error in opening DXF file viewer for folder {((FolderModel)obj).Name}", ex);
        }
        finally
        {
            await _spinnerServiceInstance.Release(nameof(OpenDxfFileViewerAsync));
        }
    }

    /// <summary>
    /// Leaves every service and command unset; members that use them need the injecting
    /// constructor.
    /// </summary>
    public OnlineFolderSelectionViewModel()
    {
    }

    /// <summary>
    /// This and IsClearIconVisible are always opposites, so exactly one icon shows.
    /// </summary>
    public bool IsSearchIconVisible => string.IsNullOrEmpty(SearchText);

    public bool IsClearIconVisible => !string.IsNullOrEmpty(SearchText);

    /// <summary>
    /// A null response leaves FolderChoices unchanged. Failures show a dialog first, then log only
    /// the exception message.
    /// </summary>
    public async Task GetFoldersAsync()
    {
        try
        {
            await _spinnerServiceInstance.Engage(nameof(GetFoldersAsync));
            var folders = await _httpServiceInstance.GetAsync<IEnumerable<FolderJobInfoDto>>("folders");
            if (folders != null)
            {
                // A new collection is assigned, so the FolderChoices setter rebuilds the filtered
                // view.
                FolderChoices = _mapper.Map<ObservableCollection<FolderModel>>(folders);
            }
        }
        catch (Exception ex)
        {
            await _dialogService.ShowErrorDialogAsync("Unable to retrieve folders.", ex);
            _logger.LogError($"Unable to retrieve folders. Exception: {ex.Message}");
        }
        finally
        {
            await _spinnerServiceInstance.Release(nameof(GetFoldersAsync));
        }
    }

    /// <summary>
    /// Clearing FilterFolders also re-sets SearchText and refreshes the view, but only if the
    /// filter held text; otherwise SetProperty reports no change.
    /// </summary>
    private void ClearSearch()
    {
        SearchText = string.Empty;
        FilterFolders = string.Empty;
    }

    public string SearchText
    {
        get => _searchText;
        set
        {
            // Both icon properties are raised on every set, even when the text is unchanged.
            SetProperty(ref _searchText, value, nameof(SearchText));
            RaisePropertyChanged(nameof(IsSearchIconVisible));
            RaisePropertyChanged(nameof(IsClearIconVisible));
        }
    }

    /// <summary>
    /// Matches by lower-cased substring: filter "ab" keeps a folder named "Lab 12". With a filter
    /// set, items that are not FolderModel are hidden.
    /// </summary>
    public bool FilterItems(object item)
    {
        if (string.IsNullOrEmpty(FilterFolders))
        {
            return true;
        }

        if (item is FolderModel model)
        {
            var searchText = FilterFolders.ToLower();
            return model.Name.ToLower().Contains(searchText);
        }

        return false;
    }

    /// <summary>
    /// Each get fetches the default view of the current collection, re-attaches FilterItems and
    /// refreshes it. While FolderChoices is null it returns the last stored view, which may be
    /// null. A later get with a non-null collection replaces any view given to the setter.
    /// </summary>
    public ICollectionView FolderChoicesView
    {
        get
        {
            if (FolderChoices != null)
            {
                _foldersView = CollectionViewSource.GetDefaultView(FolderChoices);
                _foldersView.Filter = FilterItems;
                _foldersView.Refresh();
            }

            return _foldersView;
        }
        set => SetProperty(ref _foldersView, value, nameof(FolderChoicesView));
    }

    public string FilterFolders
    {
        get => _filterFolders;
        set
        {
            // SetProperty returns true only on a real change; only then is the text mirrored into
            // SearchText and the list re-filtered.
            if (SetProperty(ref _filterFolders, value, nameof(FilterFolders)))
            {
                SearchText = value;
                FolderChoicesView?.Refresh();
            }
        }
    }

    public ObservableCollection<FolderModel> FolderChoices
    {
        get => _folderChoices;
        set
        {
            SetProperty(ref _folderChoices, value, nameof(FolderChoices));
            // Raising this makes the binding read the getter again, which builds the view for the
            // new collection with the filter applied.
            RaisePropertyChanged(nameof(FolderChoicesView));
            RaisePropertyChanged(nameof(FilterFolders));
        }
    }

    private FolderModel _selectedFolder;
    private ICollectionView _foldersView;

    public FolderModel SelectedFolder
    {
        get => _selectedFolder;
        set => SetProperty(ref _selectedFolder, value, nameof(SelectedFolder));
    }

    /// <summary>
    /// Set by DownloadSelectedFolderAsync to &lt;root&gt;\&lt;folder name&gt; before the folder is
    /// created.
    /// </summary>
    public string Destination { get; set; }

    /// <summary>
    /// Downloads the currently selected remote folder to a local destination directory.
    /// </summary>
    /// <returns>The local destination path on success; an empty string if the operation failed.</returns>
    public async Task<string?> DownloadSelectedFolderAsync()
    {
        // Every path below replaces this: success sets it to Destination, the outer catch to
        // string.Empty, and the inner catch returns string.Empty directly.
        string? destinationPath = null;

        try
        {
            // Present a busy spinner for the duration of the operation.
            await _spinnerServiceInstance.Engage(nameof(DownloadSelectedFolderAsync));

            // A null or empty Files list throws into the outer catch, which shows the error and
            // returns string.Empty.
            if (SelectedFolder?.Files is null || SelectedFolder.Files.Count() == 0)
            {
                throw new InvalidOperationException("SelectedFolder.Files is empty. Files must be populated before download. Use GetServerFolderAsync to load complete folder details.");
            }

            // Map the folder's sold type to the appropriate root directory.
            var rootDirectory = SelectedFolder.SoldType.Equals(SoldType.Sold) ? "C:\\RALDEMEX_SOLD" : "C:\\RALDEMEX_ESTIMATING";
            // A folder name escaping the root makes GetPathWithin throw, which the outer catch
            // reports.
            Destination = GetPathWithin(rootDirectory, SelectedFolder.Name);

            // Create the local destination folder if it doesn't exist.
            try
            {
                // This inner catch shows its own dialog and returns early; the finally block still
                // releases the spinner.
                if (!Directory.Exists(Destination))
                {
                    Directory.CreateDirectory(Destination);
                }
            }
            catch (Exception ex)
            {
                await _dialogService.ShowErrorDialogAsync($"Unable to create folder. {ex.Message}", ex);
                _logger.LogError(ex, $"Unable to create folder at '{Destination}'");
                return string.Empty;
            }

            // Resolve each file's local path inside the destination folder.
            var localFiles = SelectedFolder.Files.Select(f => (File: f, LocalPath: GetPathWithin(Destination, f.Name))).ToList();

            // Download all files in the folder in a single batch operation.
            var downloadFilesDto = new DownloadFilesDto
            {
                FileIds = SelectedFolder.Files.Select(f => f.Id).ToList()
            };
            if (SelectedFolder.Files.Any())
                await _httpServiceInstance.DownloadFilesBatchAsync(downloadFilesDto, Destination);

            // Restore the original LastWriteTime on any downloaded file that already exists locally.
            foreach (var (file, localFile) in localFiles)
            {
                // Files the batch did not produce are skipped. Present files get the server's
                // ModifiedOn as their UTC last-write time.
                if (File.Exists(localFile))
                {
                    File.SetLastWriteTimeUtc(localFile, file.ModifiedOn);
                }
            }

            // The message names the root directory, not the folder path inside it.
            _logger.LogInformation($"Selected folder {SelectedFolder.Name} downloaded successfully at location {rootDirectory}.");
            destinationPath = Destination;
        }
        catch (Exception ex)
        {
            await _dialogService.ShowErrorDialogAsync($"Unable to download folder.", ex);
            _logger.LogError(ex, $"Unable to download folder {Destination}.");
            destinationPath = string.Empty;
        }
        finally
        {
            await _spinnerServiceInstance.Release(nameof(DownloadSelectedFolderAsync));
        }

        return destinationPath;
    }

    /// <summary>
    /// Adding a trailing separator to the base stops "C:\Root" from prefix-matching "C:\Root2\x".
    /// For base "C:\Root": "Job 5" gives "C:\Root\Job 5"; "..\Other" gives "C:\Other" and throws;
    /// an empty or null name gives the base itself, which is not longer than the base and throws. A
    /// rooted name replaces the base in Path.Combine and passes only if it still lies inside the
    /// base.
    /// </summary>
    private static string GetPathWithin(string baseDirectory, string name)
    {
        var basePath = Path.GetFullPath(baseDirectory);
        if (!Path.EndsInDirectorySeparator(basePath))
        {
            basePath += Path.DirectorySeparatorChar;
        }

        var fullPath = Path.GetFullPath(Path.Combine(basePath, name ?? string.Empty));
        if (fullPath.Length <= basePath.Length || !fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
        {
            throw new InvalidOperationException($"The name '{name}' does not resolve to a location inside '{baseDirectory}'.");
        }

        return fullPath;
    }

    /// <summary>
    /// Removes top-level files, then each subdirectory recursively, then the now-empty folder
    /// itself; a missing folder is a no-op.
    /// </summary>
    private static void DeleteFolder(string folderPath)
    {
        if (!Directory.Exists(folderPath))
        {
            return;
        }

        var directory = new DirectoryInfo(folderPath);
        foreach (var file in directory.GetFiles())
        {
            file.Delete();
        }

        foreach (var subDirectory in directory.GetDirectories())
        {
            subDirectory.Delete(true);
        }

        directory.Delete();
    }
}
