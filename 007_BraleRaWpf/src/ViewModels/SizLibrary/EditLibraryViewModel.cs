/*
 * Edits a SIZ library: files picked from disk are compared with what the library already holds
 * (New / Identical / Overwrite; identical files are unchecked and disabled), and Save uploads the
 * checked ones in one batch. The library goes back to the caller under "UpdatedLibrary" with an
 * OK result.
 */
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Input;
using ALTENOR.Common.Infrastructure;
using BraleRa.Wpf.Enums;
using BraleRa.Wpf.Model.SizLibrary;
using BraleRa.Wpf.Services;
using BraleRa.Wpf.Services.PrismDialogService;
using BraleRa.Wpf.ViewModels.Bases;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Dialogs;

namespace BraleRa.Wpf.ViewModels.SizLibrary
{
    public class EditLibraryViewModel : DialogViewModelBase
    {
        private readonly ISizLibraryService _sizLibraryService;
        private readonly IDialogService _dialogService;
        private readonly ILogger<EditLibraryViewModel> _logger;
        /// <summary>
        /// The files picked in this session. Picking a name again replaces the earlier entry.
        /// </summary>
        private readonly ObservableCollection<SizLibraryFileModel> _files = new();
        /// <summary>
        /// The library's current files, loaded in OnDialogOpened. The list stays empty when no
        /// library was passed or the load failed, and then every picked file comes out as New.
        /// </summary>
        private IList<SizLibraryFileModel> _libraryFiles = new List<SizLibraryFileModel>();
        /// <summary>
        /// Null when the dialog was opened without a "LibraryDto" parameter.
        /// </summary>
        private SizLibraryModel? _library;
        private string _libraryName = string.Empty;
        private bool _isEditMode;

        public EditLibraryViewModel(
            ISizLibraryService sizLibraryService,
            IDialogService dialogService,
            ILogger<EditLibraryViewModel> logger)
        {
            _sizLibraryService = sizLibraryService ?? throw new ArgumentNullException(nameof(sizLibraryService));
            _dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));

            AddFilesCommand = new DelegateCommand(AddFiles);
            SaveCommand = new AsyncDelegateCommand(SaveAsync);
            // Closes with Cancel and no parameters, so nothing picked is uploaded.
            CancelCommand = new DelegateCommand(() => RequestClose.Invoke(ButtonResult.Cancel));
        }

        protected override string DefaultTitle => "Edit Library";

        public string LibraryName
        {
            get => _libraryName;
            set => SetProperty(ref _libraryName, value);
        }

        public bool IsEditMode
        {
            get => _isEditMode;
            private set => SetProperty(ref _isEditMode, value);
        }

        /// <summary>
        /// The files picked from disk, with their status against the library.
        /// </summary>
        public IEnumerable<SizLibraryFileModel> Files => _files;

        public ICommand AddFilesCommand { get; }
        public ICommand SaveCommand { get; }
        public ICommand CancelCommand { get; }

        /// <summary>
        /// Errors are only logged, which leaves _libraryFiles empty. IsBusy is reset in finally
        /// whether or not a load ran.
        /// </summary>
        public override async void OnDialogOpened(IDialogParameters parameters)
        {
            try
            {
                base.OnDialogOpened(parameters);
                parameters.TryGetValue("LibraryDto", out _library);
                // True only when the parameter is present and its value is true. A missing
                // parameter gives false.
                IsEditMode = parameters.TryGetValue("IsEditMode", out bool isEditMode) && isEditMode;
                LibraryName = _library?.Name ?? string.Empty;

                if (_library != null)
                {
                    IsBusy = true;
                    // The library's files are fetched by its Id. New and Overwrite statuses are
                    // later judged against this list.
                    _libraryFiles = await _sizLibraryService.GetSizLibraryFilesAsync(_library.Id);
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Failed to load the library files.");
            }
            finally
            {
                IsBusy = false;
            }
        }

        private void AddFiles()
        {
            var openFileDialog = new Microsoft.Win32.OpenFileDialog
            {
                Title = "Select files to add to the library",
                Multiselect = true
            };

            // A cancelled or closed picker leaves Files unchanged.
            if (openFileDialog.ShowDialog(System.Windows.Application.Current.MainWindow) != true)
                return;

            foreach (var path in openFileDialog.FileNames)
            {
                var content = File.ReadAllBytes(path);
                // Matches by file name only, ignoring case and folder. For example, C:\a\Beam.siz
                // matches a library file named BEAM.SIZ.
                var existing = _libraryFiles.FirstOrDefault(f => string.Equals(f.FileName, Path.GetFileName(path), StringComparison.OrdinalIgnoreCase));
                // No match gives New. A match whose content CompareTextFiles finds equal gives
                // Identical. Any other match gives Overwrite.
                var status = existing == null
                    ? SizLibraryFilesStatus.New
                    : FileHelper.CompareTextFiles(existing.Content, content) ? SizLibraryFilesStatus.Identical : SizLibraryFilesStatus.Overwrite;

                var file = new SizLibraryFileModel(Path.GetFileName(path), status, Path.GetDirectoryName(path)!)
                {
                    Content = content,
                    IsChecked = status != SizLibraryFilesStatus.Identical,
                    IsEnabled = status != SizLibraryFilesStatus.Identical
                };

                // A file of the same name picked earlier, even from another folder, is removed.
                // The latest pick is added at the end.
                var previous = _files.FirstOrDefault(f => string.Equals(f.FileName, file.FileName, StringComparison.OrdinalIgnoreCase));
                if (previous != null)
                    _files.Remove(previous);
                _files.Add(file);
            }
        }

        private async Task SaveAsync()
        {
            IsBusy = true;
            try
            {
                var library = _library;
                // Only checked files are sent. Identical files start unchecked and disabled, so
                // they are left out unless their state is changed elsewhere.
                var filesToUpload = _files.Where(f => f.IsChecked).ToList();
                // With nothing checked, no upload happens and the dialog still closes with OK.
                // When the upload returns false, the dialog stays open. Any checked file requires
                // _library to be set.
                if (filesToUpload.Any() && !await _sizLibraryService.AddLibraryFilesAsync(library!.Id, filesToUpload, batchUpload: true))
                    return;

                // The same library object the dialog was opened with goes back under
                // "UpdatedLibrary".
                RequestClose.Invoke(new DialogParameters { { "UpdatedLibrary", library } }, ButtonResult.OK);
            }
            catch (Exception ex)
            {
                // On an exception the error is logged and shown, and the dialog stays open for
                // another try.
                _logger.LogError(ex, "Failed to save the library.");
                await _dialogService.ShowErrorDialogAsync("Failed to save the library.", ex);
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
