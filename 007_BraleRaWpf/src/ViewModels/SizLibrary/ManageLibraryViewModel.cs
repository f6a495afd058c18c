/*
 * Backs a dialog that lists SizLibraryModel items and lets the user edit or delete them. When the
 * dialog opens, OnDialogOpened loads every library from ISizLibraryService into a private
 * collection, sorted by name, and the view reads it through Libraries. The edit and delete
 * commands take a row's model as their parameter and open a further dialog. On success they change
 * only that one collection entry in place, without reloading the list. Each async step sets IsBusy
 * and clears it in a finally block; load failures reach the user as an error dialog, while edit
 * and delete failures are only logged.
 */
using BraleRa.Wpf.Model.SizLibrary;
using BraleRa.Wpf.Services;
using BraleRa.Wpf.Services.PrismDialogService;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Dialogs;
using System.Collections.ObjectModel;
using System.Windows.Input;
using BraleRa.Wpf.ViewModels.Bases;

namespace BraleRa.Wpf.ViewModels.SizLibrary
{
    public class ManageLibraryViewModel : DialogViewModelBase
    {
        private readonly IDialogService _dialogService;
        private readonly ISizLibraryService _sizLibraryService;
        private readonly ILogger<ManageLibraryViewModel> _logger;
        private readonly INotificationService _notificationService;

        public ManageLibraryViewModel(
            IDialogService dialogService,
            ISizLibraryService sizLibraryService,
            INotificationService notificationService,
            ILogger<ManageLibraryViewModel> logger)
        {
            _dialogService = dialogService;
            _sizLibraryService = sizLibraryService ?? throw new ArgumentNullException(nameof(sizLibraryService));
            _notificationService = notificationService ?? throw new ArgumentNullException(nameof(notificationService));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));

            // Both async commands receive the clicked row's model as their command parameter; a
            // null parameter makes the handler return at once.
            EditLibraryCommand = new AsyncDelegateCommand<SizLibraryModel>(EditLibraryAsync);
            DeleteLibraryCommand = new AsyncDelegateCommand<SizLibraryModel>(DeleteLibraryAsync);
            CloseCommand = new DelegateCommand(CloseWindow);
        }

        #region Properties

        /// <summary>
        /// Exposed only as IEnumerable, so the view can bind to its change notifications while only
        /// this class adds, removes or replaces entries.
        /// </summary>
        private readonly ObservableCollection<SizLibraryModel> _libraries = new();
        public IEnumerable<SizLibraryModel> Libraries => _libraries;

        public ICommand EditLibraryCommand { get; }
        public ICommand DeleteLibraryCommand { get; }
        public ICommand CloseCommand { get; }

        private SizLibraryModel? _selectedLibrary;
        public SizLibraryModel? SelectedLibrary
        {
            get => _selectedLibrary;
            set { SetProperty(ref _selectedLibrary, value); }
        }

        #endregion

        #region Data

        /// <summary>
        /// Clears the list before fetching, so on failure the list stays empty rather than stale;
        /// the error is logged here and rethrown, so the error dialog in OnDialogOpened is shown
        /// for a failed fetch.
        /// </summary>
        private async Task LoadLibrariesAsync()
        {
            try
            {
                IsBusy = true;
                _libraries.Clear();

                var libraries = await _sizLibraryService.GetAllSizLibrariesAsync();

                // Sorting happens only here; an edit later replaces the entry at its old index, so
                // a renamed library keeps its position until the next load.
                foreach (var library in libraries.OrderBy(l => l.Name))
                {
                    _libraries.Add(library);
                }

                // Libraries returns the same collection instance, so this only re-signals
                // bindings; each Add has already raised a collection change event.
                RaisePropertyChanged(nameof(Libraries));
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Failed to load libraries.");
                throw;
            }
            finally
            {
                IsBusy = false;
            }
        }

        #endregion

        #region Commands

        private async Task DeleteLibraryAsync(SizLibraryModel library)
        {
            if (library == null)
                return;

            // Only the button mapped to ButtonResult.OK continues; Cancel or any other result,
            // such as closing the confirm dialog, leaves the library untouched.
            var confirm = await _dialogService.ShowConfirmDialogAsync(new ConfirmDialogParameters(
                "Confirm Delete",
                $"Are you sure you want to delete the library '{library.Name}'? This cannot be undone.",
                new List<DialogButtonOption>
                {
                    new DialogButtonOption(BraleRa.Wpf.Infrastructure.ButtonIDs.YES, ButtonResult.OK),
                    new DialogButtonOption("Cancel", ButtonResult.Cancel)
                }));

            if (confirm.Result != ButtonResult.OK)
                return;

            // Busy is set only after confirmation, so the list is not flagged busy while the user
            // decides.
            IsBusy = true;
            try
            {
                bool deleted = await _sizLibraryService.DeleteSizLibraryAsync(library.Id);

                // A false return means the service did not delete; the entry stays in the list and
                // only a warning is logged.
                if (deleted)
                {
                    _libraries.Remove(library);

                    // If deleted library was selected, clear selection
                    if (SelectedLibrary == library)
                        SelectedLibrary = null;

                    _logger.LogInformation("Deleted SizLibrary with ID {LibraryId}", library.Id);
                }
                else
                {
                    _logger.LogWarning("Failed to delete SizLibrary with ID {LibraryId}", library.Id);
                }
            }
            catch (Exception ex)
            {
                // The exception is swallowed after logging, so the user sees no error and the
                // entry remains in the list.
                _logger.LogError(ex, "Failed to delete library {LibraryId}", library.Id);
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async Task EditLibraryAsync(SizLibraryModel dto)
        {
            if (dto == null)
                return;

            var parameters = new DialogParameters
            {
                { "LibraryDto", dto },
                { "IsEditMode", true }
            };

            // Unlike delete, busy is set before the edit dialog opens and stays set until it
            // closes.
            IsBusy = true;

            try
            {
                var result = await _dialogService.ShowDialogAsync("EditLibraryView", parameters);

                if (result.Result == ButtonResult.OK)
                {
                    // The list changes only when the dialog returns OK and a non-null
                    // UpdatedLibrary parameter; otherwise it is left as it was.
                    if (result.Parameters.TryGetValue<SizLibraryModel>("UpdatedLibrary", out var updated) && updated != null)
                    {
                        // Replace the item in the ObservableCollection
                        var index = _libraries.IndexOf(dto);
                        if (index >= 0)
                        {
                            // Indexer assignment raises a single Replace notification, so the row
                            // updates in place; if dto is no longer in the list, IndexOf gives -1
                            // and nothing is replaced.
                            _libraries[index] = updated;
                        }
                    }              
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Failed to edit library.");
            }
            finally
            {
                IsBusy = false;
            }
        }

        #endregion

        #region Dialog Events

        protected override string DefaultTitle => "Manage Libraries";

        /// <summary>
        /// Overrides a void dialog callback, hence async void; the catch keeps a failed load from
        /// escaping as an unhandled exception. Because LoadLibrariesAsync logs before rethrowing, a
        /// load failure is logged twice.
        /// </summary>
        public override async void OnDialogOpened(IDialogParameters parameters)
        {
            try
            {
                base.OnDialogOpened(parameters);
                await LoadLibrariesAsync();
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Failed to load libraries.");
                await _dialogService.ShowErrorDialogAsync("Failed to load libraries.", ex);
            }
        }

        private void CloseWindow()
        {
            RequestClose.Invoke();
        }

        #endregion
    }
}
