/*
 * Backs a dialog that lists job folders fetched over HTTP, lets the user filter them by name, and
 * closes either with the chosen folder or by opening a DXF viewer for one. When the dialog opens,
 * LoadFoldersAsync maps the server DTOs into FolderModel items and wraps them in the collection's
 * default view, which filters through FilterItems and sorts by last sync, then by name. Writing
 * FilterFolders copies the text into SearchText and refreshes that view, while SelectedFolder
 * re-checks whether OK is enabled. Server-supplied names are joined to local paths through
 * CombineWithinBase before any file is written.
 */
using AutoMapper;

using ALTENOR.Common.Dto;
using ALTENOR.Common.Enums;

using Microsoft.Extensions.Logging;

using Prism.Commands;
using Prism.Dialogs;

using BraleRa.Wpf.Model;
using BraleRa.Wpf.Services;
using BraleRa.Wpf.Services.PrismDialogService;
using BraleRa.Wpf.ViewModels.Bases;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Data;
using System.Windows.Input;

namespace BraleRa.Wpf.ViewModels
{
    public class FolderSelectionViewModel : DialogViewModelBase
    {
        private readonly IHttpService _httpServiceInstance;
        private readonly IBrowserService _browserService;
        private readonly ILogger<FolderSelectionViewModel> _logger;
        private readonly INotificationService _notificationServiceInstance;
        private readonly IDialogService _dialogService;
        private readonly IMapper _mapper;

        /// <summary>
        /// Text applied by FilterItems; SearchText holds a copy that drives the search and clear
        /// icons.
        /// </summary>
        private string? _filterFolders;
        private string? _searchText;
        private ObservableCollection<FolderModel>? _folderChoices;
        private FolderModel? _selectedFolder;
        /// <summary>
        /// Null until LoadFoldersAsync receives at least one folder, which is why refreshes go
        /// through a null-conditional call.
        /// </summary>
        private ICollectionView? _foldersView;

        protected override string DefaultTitle { get; } = "Open Job Folder";

        public FolderSelectionViewModel(INotificationService notificationServiceInstance, IHttpService httpServiceInstance,
            ISpinnerService spinnerServiceInstance, IBrowserService browserService, ILogger<FolderSelectionViewModel> logger,
            IDialogService dialogService, IMapper mapper)
        {
            this._httpServiceInstance = httpServiceInstance ?? throw new ArgumentNullException(nameof(httpServiceInstance));
            this._browserService = browserService ?? throw new ArgumentNullException(nameof(browserService));
            this._logger = logger ?? throw new ArgumentNullException(nameof(logger));
            this._notificationServiceInstance = notificationServiceInstance ?? throw new ArgumentNullException(nameof(notificationServiceInstance));
            this._dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
            this._mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));

            // OkCommand takes CanOpenJob as its can-execute predicate, and the SelectedFolder
            // setter asks for it to be re-checked.
            ClearSearchCommand = new DelegateCommand(ClearSearch);
            OpenDxfFileViewerCommand = new AsyncDelegateCommand<object>(OpenDxfFileViewerAsync);
            OpenJobSheetQuoteUrlCommand = new DelegateCommand<string>(OpenJobSheetQuoteUrl);
            OkCommand = new AsyncDelegateCommand(OnOkExecute, CanOpenJob);
            CancelCommand = new DelegateCommand(OnCancelExecute);
        }

        private void OnCancelExecute() => this.RequestClose.Invoke(ButtonResult.Cancel);

        /// <summary>
        /// OK is enabled only for a selected folder that has no owner or whose OwnedBy equals the
        /// current session's user logical id; a folder owned by anyone else keeps OK disabled.
        /// </summary>
        private bool CanOpenJob()
        {
            if (SelectedFolder is null)
            {
                return false;
            }

            if (SelectedFolder.OwnedBy != null && SelectedFolder.OwnedBy != AuthService.Instance.Session.UserLogicalId)
            {
                return false;
            }
            return true;
        }

        private Task OnOkExecute()
        {
            if (SelectedFolder is not null)
            {
                // The caller receives the folder under the "JobFolder" key together with an OK
                // result.
                this.RequestClose.Invoke(new DialogParameters() { { "JobFolder", SelectedFolder } }, ButtonResult.OK);
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// This is async void, so exceptions are caught, logged and shown here to keep them from
        /// reaching the dispatcher.
        /// </summary>
        public override async void OnDialogOpened(IDialogParameters parameters)
        {
            try
            {
                IsBusy = true;
                base.OnDialogOpened(parameters);
                // LoadFoldersAsync rethrows errors to the catch below, and its own finally has
                // already cleared IsBusy by then.
                await LoadFoldersAsync();
                IsBusy = false;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Unable to retrieve folders.");
                await _dialogService.ShowErrorDialogAsync("Unable to retrieve folders.", ex);
            }
        }

        /// <summary>
        /// A command parameter that is not a FolderModel is ignored. Otherwise the method recreates
        /// an empty temp directory named after the folder, lists the folder's files, keeps the .dxf
        /// ones, downloads them in one batch, clears read-only flags, then closes this dialog and
        /// opens DxfView.
        /// </summary>
        private async Task OpenDxfFileViewerAsync(object obj)
        {
            if (obj is FolderModel folder)
            {
                try
                {
                    IsBusy = true;

                    // create temporary folder to download selected folder
                    string folderPath = CombineWithinBase(Path.GetTempPath(), folder.Name);
                    // Removing a leftover directory first means the viewer sees only files from
                    // this download.
                    if (Directory.Exists(folderPath))
                    {
                        DeleteFolder(folderPath);
                    }
                    Directory.CreateDirectory(folderPath);

                    // The extension test ignores case, so "Part.DXF" passes; each path goes
                    // through CombineWithinBase, whose IOException for a name leaving the temp
                    // folder is caught below.
                    var files = (await _httpServiceInstance.GetAsync<IList<FileDto>>($"files/{folder.Id}"))
                        .Where(f => Path.GetExtension(f.Name).Equals(".dxf", StringComparison.InvariantCultureIgnoreCase))
                        .Select(f =>
                        {
                            var model = _mapper.Map<FileModel>(f, opt => opt.Items["FilePath"] = CombineWithinBase(folderPath, f.Name));
                            model.RefreshLocalFileMetadata();
                            return model;
                        })
                        .ToArray();

                    var filesToDownload = new DownloadFilesDto
                    {
                        FileIds = files.Select(f => f.Id).ToList()
                    };

                    // The batch download runs only when at least one DXF file matched.
                    if (files.Any())
                    {
                        await _httpServiceInstance.DownloadFilesBatchAsync(filesToDownload, folderPath);
                        foreach (var f in files)
                        {
                            string tmpFilePath = CombineWithinBase(folderPath, f.Name);
                            // Resetting a read-only file to Normal also lets DeleteFolder remove
                            // it the next time the same folder is opened.
                            if (File.Exists(tmpFilePath) && ((File.GetAttributes(tmpFilePath) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly))
                            {
                                File.SetAttributes(tmpFilePath, FileAttributes.Normal);
                            }
                            f.Path = tmpFilePath;
                        }

                        var p = new DialogParameters();
                        p.Add("DrawingFiles", files);
                        p.Add("AllowResize", true);
                        // files[0] exists because this branch runs only when at least one DXF file
                        // matched.
                        p.Add("DefaultDrawingFile", files[0]);
                        // Closing with Abort rather than OK returns no JobFolder parameter to the
                        // caller.
                        this.RequestClose.Invoke(ButtonResult.Abort);
                        await _dialogService.ShowDialogAsync("DxfView", p);
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, $"Error in opening DXF file viewer for folder {folder.Name}");
                    await _dialogService.ShowErrorDialogAsync($"Error in opening DXF file viewer for folder {folder.Name}", ex);
                }
                finally
                {
                    IsBusy = false;
                }
            }
        }

        #region commands

        public ICommand ClearSearchCommand { get; }

        public ICommand OpenDxfFileViewerCommand { get; }

        public ICommand OpenJobSheetQuoteUrlCommand { get; }

        public ICommand OkCommand { get; }

        public ICommand CancelCommand { get; }

        /// <summary>
        /// Passes the command parameter to the browser service unchanged.
        /// </summary>
        private void OpenJobSheetQuoteUrl(string url)
        {
            _browserService.VisitUrl(url);
        }
        #endregion

        #region properties

        /// <summary>
        /// Exactly one of these two is true at any time; the SearchText setter raises change
        /// notifications for both.
        /// </summary>
        public bool IsSearchIconVisible => string.IsNullOrEmpty(SearchText);

        public bool IsClearIconVisible => !string.IsNullOrEmpty(SearchText);

        /// <summary>
        /// Fetches the same list as LoadFoldersAsync but only replaces FolderChoices, without
        /// building the filtered, sorted view; errors are shown and logged here rather than
        /// rethrown.
        /// </summary>
        public async Task GetFoldersAsync()
        {
            try
            {
                IsBusy = true;

                var folders = await _httpServiceInstance.GetAsync<IEnumerable<FolderJobInfoDto>>("folders");
                if (folders != null)
                {
                    this.FolderChoices = _mapper.Map<ObservableCollection<FolderModel>>(folders);
                }
            }
            catch (Exception ex)
            {
                await _dialogService.ShowErrorDialogAsync($"Unable to retrieve folders.", ex);
                _logger.LogError($"Unable to retrieve folders. Exception: {ex.Message}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// A null or empty response leaves FolderChoices and the view as they were; exceptions
        /// propagate to OnDialogOpened.
        /// </summary>
        private async Task LoadFoldersAsync()
        {
            try
            {
                IsBusy = true;

                var folders = await _httpServiceInstance.GetAsync<IEnumerable<FolderJobInfoDto>>("folders");
                if (folders != null)
                {
                    var dtos = folders.ToArray();
                    if (dtos.Any())
                    {
                        this.FolderChoices = _mapper.Map<ObservableCollection<FolderModel>>(dtos);
                        // GetDefaultView returns the view that WPF bindings use for this
                        // collection, so the filter and sorts set here apply to any control bound
                        // to it.
                        _foldersView = CollectionViewSource.GetDefaultView(FolderChoices);
                        _foldersView.Filter = FilterItems;
                        // Clear existing sort descriptions
                        _foldersView.SortDescriptions.Clear();
                        // Add new sort descriptions
                        _foldersView.SortDescriptions.Add(new SortDescription(nameof(FolderModel.LastSync), ListSortDirection.Descending));
                        // Newest LastSync comes first; folders with equal LastSync fall back to
                        // Name, so "A100" comes before "B200".
                        _foldersView.SortDescriptions.Add(new SortDescription(nameof(FolderModel.Name), ListSortDirection.Ascending));
                        _foldersView.Refresh();
                        // The FolderChoices setter raised this before _foldersView was assigned,
                        // so it is raised again now that the view exists.
                        RaisePropertyChanged(nameof(FolderChoicesView));
                    }
                }
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// The FilterFolders setter copies its value into SearchText and refreshes the view, so
        /// afterwards the full list shows again.
        /// </summary>
        private void ClearSearch()
        {
            SearchText = string.Empty;
            FilterFolders = string.Empty;
        }

        public string? SearchText
        {
            get => _searchText;
            set
            {
                // The icon notifications fire on every set, even when the value is unchanged.
                SetProperty(ref _searchText, value);
                RaisePropertyChanged(nameof(IsSearchIconVisible));
                RaisePropertyChanged(nameof(IsClearIconVisible));
            }
        }

        /// <summary>
        /// Filter predicate for the view: a null or empty filter admits every item, otherwise only
        /// FolderModels whose Name contains the text under current-culture, case-insensitive rules,
        /// e.g. "ab" matches "Job-AB1".
        /// </summary>
        public bool FilterItems(object item)
        {
            if (string.IsNullOrEmpty(FilterFolders))
            {
                return true;
            }
            if (item is FolderModel folder)
            {
                // Matching is case-insensitive.
                return folder.Name.Contains(FilterFolders, StringComparison.CurrentCultureIgnoreCase);
            }
            return false; // Exclude items that are not folders
        }

        public ICollectionView? FolderChoicesView
        {
            get => _foldersView;
            // A view assigned here is the one later refreshes act on; it keeps whatever filter and
            // sorts it already carries.
            set { SetProperty(ref _foldersView, value); }
        }

        public string? FilterFolders
        {
            get => _filterFolders;
            set
            {
                // Only a real change copies the text into SearchText and re-runs FilterItems over
                // the view; assigning the same value does nothing.
                if (SetProperty(ref _filterFolders, value))
                {
                    SearchText = value; //for UI
                    FolderChoicesView?.Refresh();
                }
            }
        }
        public ObservableCollection<FolderModel>? FolderChoices
        {
            get => _folderChoices;
            set 
            { 
                // The view and filter notifications are raised even when the same collection is
                // assigned again.
                SetProperty(ref _folderChoices, value);
                RaisePropertyChanged(nameof(FolderChoicesView));
                RaisePropertyChanged(nameof(FilterFolders));
            }
        }

        public FolderModel? SelectedFolder
        {
            get => _selectedFolder;
            set
            {
                // After storing the selection, the OK command is cast to DelegateCommandBase so it
                // can re-run CanOpenJob and update the button's enabled state.
                SetProperty(ref _selectedFolder, value);
                ((DelegateCommandBase)OkCommand).RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Set by DownloadSelectedFolderAsync to the local job path; it keeps that value even when
        /// a later step fails.
        /// </summary>
        public string? Destination { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Downloads the selected folder to the local job directory
        /// </summary>
        /// <returns>Full path of the downloaded folder</returns>
        public async Task<string> DownloadSelectedFolderAsync()
        {
            try
            {
                IsBusy = true;

                // SoldType.Sold picks the sold root and any other value picks the estimating root;
                // without a selection this dereference throws and the outer catch reports a
                // download failure.
                string destination = SelectedFolder!.SoldType.Equals(SoldType.Sold) ? @"C:\RALDEMEX_SOLD" : @"C:\RALDEMEX_ESTIMATING";
                // A name that resolves outside the root, such as "..\Other", throws IOException
                // here; the outer catch handles it and the method returns an empty string.
                Destination = CombineWithinBase(destination, SelectedFolder.Name);
                // A failure while creating the directory is reported with its own message and also
                // returns an empty string.
                try
                {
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
                // if there is nothing to download then just exit. Otherwise there will be an exception when downloading 
                if (SelectedFolder.Files.Any())
                {
                    var filesToDownload = new DownloadFilesDto
                    {
                        FileIds = [.. SelectedFolder.Files.Select(f => f.Id)]
                    };
                    await _httpServiceInstance.DownloadFilesBatchAsync(filesToDownload, Destination);
                }

                _logger.LogInformation($"Selected folder {SelectedFolder.Name} downloaded successfully at location {destination}.");

                // On success the caller gets the full local path; an empty string means the error
                // has already been shown to the user.
                return Destination;
            }
            catch (Exception ex)
            {
                await _dialogService.ShowErrorDialogAsync("Unable to download folder.", ex);
                _logger.LogError(ex, $"Unable to download folder {Destination}.");
                return string.Empty;
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Joins a server-supplied name to a base directory and throws IOException unless the
        /// result lies strictly inside that base. For example, base C:\RALDEMEX_SOLD with "Job1"
        /// passes, while "..\x", "." or a rooted name like "D:\y" are rejected.
        /// </summary>
        private static string CombineWithinBase(string basePath, string name)
        {
            // GetFullPath on both sides resolves ".." segments first, so base C:\Root with
            // "a\..\..\b" becomes C:\b, whose relative path "..\b" is rejected.
            string combined = Path.Combine(basePath, name);
            string fullBase = Path.GetFullPath(basePath);
            string relative = Path.GetRelativePath(fullBase, Path.GetFullPath(combined));
            // A rooted relative path means the two paths are on different volumes, and "." means
            // the name resolved to the base itself.
            if (relative == "." || relative == ".." || Path.IsPathRooted(relative)
                || relative.StartsWith(".." + Path.DirectorySeparatorChar) || relative.StartsWith(".." + Path.AltDirectorySeparatorChar))
            {
                throw new IOException($"The name '{name}' does not resolve to a location inside '{basePath}'.");
            }
            return combined;
        }

        /// <summary>
        /// Deletes top-level files one by one, subdirectories recursively, then the now-empty
        /// folder; a folder that does not exist is left alone.
        /// </summary>
        private static void DeleteFolder(string folderPath)
        {
            if (!Directory.Exists(folderPath))
            {
                return;
            }

            // Delete all files and subdirectories
            DirectoryInfo directory = new DirectoryInfo(folderPath);
            // A read-only file makes Delete throw, and the caller's catch reports the error.
            foreach (FileInfo file in directory.GetFiles())
                file.Delete();
            foreach (DirectoryInfo subDirectory in directory.GetDirectories())
                subDirectory.Delete(true);

            // Delete the folder itself
            directory.Delete();
        }

        #endregion
    }
}
