/*
 * Loads the folder list from the "folders" endpoint, shows it through a cached collection view
 * with a name filter and toggled sort orders, and downloads the selected folder's files into a
 * subfolder of a chosen destination. Setting FilterFolders also sets SearchText and refreshes the
 * view. SearchText does not write back to FilterFolders. The view wraps whatever collection
 * FolderChoices holds on its first read and is never rebuilt, so GetFolders should finish before
 * the view is first used. Each network operation engages the spinner and releases it in a finally
 * block.
 */
using BraleRa.Wpf.Infrastructure.Base;
using BraleRa.Wpf.Model.API;
using BraleRa.Wpf.Services;
using Serilog;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Data;
using System.Windows.Input;
namespace BraleRa.Wpf.ViewModel
{
    public class OnlineFolderSelectionViewModel : BaseViewModel
    {
        public ICommand ClearSearchCommand { get; }

        public ICommand SortFoldersByLastSyncCommand { get; set; }
        public ICommand FilterFoldersAZCommand { get; set; }

        /// <summary>
        /// Exactly one of these two flags is true at any time; the SearchText setter raises change
        /// notifications for both.
        /// </summary>
        public bool IsSearchIconVisible => string.IsNullOrEmpty(SearchText);
        public bool IsClearIconVisible => !string.IsNullOrEmpty(SearchText);

        public OnlineFolderSelectionViewModel()
        {
            SortFoldersByLastSyncCommand = new RelayCommand(SortFoldersByLastSync);
            FilterFoldersAZCommand = new RelayCommand(FilterFoldersAZ);
            ClearSearchCommand = new RelayCommand(ClearSearch);
        }

        /// <summary>
        /// Any failure shows an error and keeps the previous FolderChoices; the spinner is released
        /// either way.
        /// </summary>
        public async Task GetFolders()
        {
            try
            {
                SpinnerService.Engage();
                FolderChoices = await HttpService.Get<ObservableCollection<FolderDto>>("folders");
            }
            catch (Exception)
            {
                NotificationService.ShowError("Unable to retrieve folders.");
            }
            finally
            {
                SpinnerService.Release();
            }
        }

        /// <summary>
        /// Makes LastSync the primary sort and flips its direction, keeping an existing Name sort
        /// as the secondary key. Clear drops every other sort description. Example: [LastSync Asc,
        /// Name Desc] becomes [LastSync Desc, Name Desc].
        /// </summary>
        public void SortFoldersByLastSync(object inputCommandParameter)
        {
            if (FolderChoicesView != null)
            {
                SortDescription? lastSyncSort = null;
                SortDescription? nameSort = null;

                foreach (var sortDescription in FolderChoicesView.SortDescriptions)
                {
                    if (sortDescription.PropertyName == "LastSync")
                    {
                        lastSyncSort = sortDescription;
                    }
                    else if (sortDescription.PropertyName == "Name")
                    {
                        nameSort = sortDescription;
                    }
                }

                // With no LastSync sort, the null direction is not Ascending, so the first click
                // sorts ascending.
                var newDirection = lastSyncSort?.Direction == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
                FolderChoicesView.SortDescriptions.Clear();
                FolderChoicesView.SortDescriptions.Add(new SortDescription("LastSync", newDirection));
                if (nameSort.HasValue)
                {
                    FolderChoicesView.SortDescriptions.Add(nameSort.Value);
                }

                FolderChoicesView.Refresh();
            }
        }

        /// <summary>
        /// Mirrors SortFoldersByLastSync: Name becomes the primary sort with its direction flipped,
        /// and an existing LastSync sort is kept as the secondary key.
        /// </summary>
        public void FilterFoldersAZ(object inputCommandParameter)
        {
            if (FolderChoicesView != null)
            {
                SortDescription? lastSyncSort = null;
                SortDescription? nameSort = null;

                foreach (var sortDescription in FolderChoicesView.SortDescriptions)
                {
                    if (sortDescription.PropertyName == "LastSync")
                    {
                        lastSyncSort = sortDescription;
                    }
                    else if (sortDescription.PropertyName == "Name")
                    {
                        nameSort = sortDescription;
                    }
                }

                var newDirection = nameSort?.Direction == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
                FolderChoicesView.SortDescriptions.Clear();
                FolderChoicesView.SortDescriptions.Add(new SortDescription("Name", newDirection));
                if (lastSyncSort.HasValue)
                {
                    FolderChoicesView.SortDescriptions.Add(lastSyncSort.Value);
                }

                FolderChoicesView.Refresh();
            }
        }

        /// <summary>
        /// FilterFolders refreshes the view only if its value changes, so clearing an already empty
        /// filter does not refresh.
        /// </summary>
        private void ClearSearch()
        {
            SearchText = string.Empty;
            FilterFolders = string.Empty;
        }

        string _filterFolders;
        string _searchText;
        public string SearchText
        {

            get => _searchText;
            set
            {
                // Both visibility notifications are raised even when SetProperty finds the value
                // unchanged.
                SetProperty(ref _searchText, value);
                OnPropertyChanged(nameof(IsSearchIconVisible));
                OnPropertyChanged(nameof(IsClearIconVisible));
            }
        }

        /// <summary>
        /// An empty filter passes every item. Otherwise the match is a case-insensitive substring
        /// test on Name, so "rep" matches "Reports 2". Items that are not FolderDto are always
        /// rejected.
        /// </summary>
        public bool FilterItems(object item)
        {
            if (string.IsNullOrEmpty(FilterFolders))
            {
                return true;
            }
            var jobToFilter = item as FolderDto;
            if (jobToFilter != null)
            {
                var searchText = FilterFolders.ToLower();

                return (jobToFilter.Name.ToLower().Contains(searchText));
            }
            return false;
        }
        ICollectionView _foldersView;
        public ICollectionView FolderChoicesView
        {
            get
            {
                // Created once, so the filter delegate is attached only once.
                if (_foldersView == null)
                {
                    _foldersView = CollectionViewSource.GetDefaultView(FolderChoices);
                    _foldersView.Filter = FilterItems;
                }
                return _foldersView;
            }
        }

        public string FilterFolders
        {
            get => _filterFolders;
            set
            {
                // Changes only when the value differs. It then copies the value into SearchText so
                // the search box matches, and refreshes so FilterItems runs again.
                if (SetProperty(ref _filterFolders, value))
                {
                    SearchText = value;
                    FolderChoicesView.Refresh();
                }
            }
        }

        ObservableCollection<FolderDto> _folderChoices;
        public ObservableCollection<FolderDto> FolderChoices
        {
            get => _folderChoices;
            set
            {
                SetProperty(ref _folderChoices, value);
                OnPropertyChanged(nameof(FilterFolders));
            }
        }

        FolderDto _selectedFolder;
        public FolderDto SelectedFolder 
        {
            get => _selectedFolder;
            set { SetProperty( ref _selectedFolder, value); }
        }

        public string Destination { get; set; }
        /// <summary>
        /// A null SelectedFolder throws inside the outer try and shows "Unable to download folder."
        /// The progress maximum is the file count, and the counter goes up once per finished file.
        /// </summary>
        public async Task DownloadSelectedFolder(string destination)
        {
            try
            {
                SpinnerService.Engage();
                SpinnerService.Instance.MaxProgress = SelectedFolder.Files.Length;

                Destination = CombineWithin(destination, SelectedFolder.Name);
                try
                {
                    // If the folder cannot be created, the method returns early, but the finally
                    // block still releases the spinner and clears MaxProgress.
                    if (!Directory.Exists(Destination))
                        Directory.CreateDirectory(Destination);
                }
                catch (Exception e)
                {
                    NotificationService.ShowError($"Unable to create folder. {e.Message}");
                    Log.Error(e.Message);
                    return;
                }

                foreach (var file in SelectedFolder.Files)
                {
                    // The escaped braces give the literal "file/{id}/content", so Id 42 becomes
                    // "file/42/content". A file name that leaves Destination makes CombineWithin
                    // throw, which stops the remaining downloads.
                    await HttpService.DownloadFile($"file/{{id}}/content".Replace("{id}", file.Id.ToString()),CombineWithin(Destination, file.Name));
                    SpinnerService.Instance.CurrentProgress++;
                }
                // Logs the destination argument, not the created subfolder path.
                Log.Information($"Selected folder {SelectedFolder.Name} downloaded successfully at location {destination}.");
            }
            catch (Exception ex)
            {
                NotificationService.ShowError("Unable to download folder.");
                Log.Error(ex.Message);
            }
            finally
            {
                SpinnerService.Release();
                SpinnerService.Instance.MaxProgress = null;
            }
        }

        /// <summary>
        /// Returns the unresolved combined path only if its full form equals the base or lies under
        /// it, compared case-insensitively. An empty base means the current directory. Example:
        /// base "C:\Data" with "Reports" passes, while "..\Other" resolves to "C:\Other" and
        /// throws. A rooted name replaces the base in Path.Combine and is checked the same way.
        /// </summary>
        private static string CombineWithin(string baseDirectory, string name)
        {
            var combined = Path.Combine(baseDirectory, name);
            var root = Path.TrimEndingDirectorySeparator(Path.GetFullPath(string.IsNullOrEmpty(baseDirectory) ? "." : baseDirectory));
            var full = Path.TrimEndingDirectorySeparator(Path.GetFullPath(string.IsNullOrEmpty(combined) ? "." : combined));
            // The appended separator stops "C:\Data2" from passing as being under "C:\Data". A
            // drive root such as "C:\" keeps its separator after trimming, so nothing is added to
            // it.
            var rootWithSeparator = Path.EndsInDirectorySeparator(root) ? root : root + Path.DirectorySeparatorChar;
            if (!full.Equals(root, StringComparison.OrdinalIgnoreCase)
                && !full.StartsWith(rootWithSeparator, StringComparison.OrdinalIgnoreCase))
            {
                throw new IOException($"The name '{name}' resolves to a location outside '{baseDirectory}'.");
            }
            return combined;
        }
    }
}
