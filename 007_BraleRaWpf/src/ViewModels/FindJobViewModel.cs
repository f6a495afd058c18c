/*
 * Backs a dialog that searches job folders on the portal API by a free-text term and shows the
 * results. The search command is enabled only while the term has non-whitespace text, and the
 * SearchTerm setter re-evaluates that after every edit. A search clears the old results, fetches
 * DTOs, maps them to JobFolderScan items and replaces the results collection; failures are logged
 * and shown in an error dialog. IsBusy stays true for the whole search, and closing returns
 * Cancel.
 */
using System.Collections.ObjectModel;
using AutoMapper;
using BraleRa.Wpf.Model;
using BraleRa.Wpf.Services;
using BraleRa.Wpf.Services.PrismDialogService;
using BraleRa.Wpf.ViewModels.Bases;
using ALTENOR.Common.Dto;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Dialogs;
namespace BraleRa.Wpf.ViewModels;

public class FindJobViewModel : DialogViewModelBase
{
    private readonly ILogger<FindJobViewModel> _logger;
    private readonly IHttpService _httpServiceInstance;
    private readonly INotificationService _notificationServiceInstance;
    private readonly IDialogService _dialogService;

    private string? _searchTerm;

    private bool CanExecuteSearch() => !string.IsNullOrWhiteSpace(SearchTerm);
    private readonly IMapper _mapper;

    private ObservableCollection<JobFolderScan> _searchResults = [];

    public FindJobViewModel(
        IHttpService httpServiceInstance,
        INotificationService notificationServiceInstance,
        ILogger<FindJobViewModel> logger,
        IDialogService dialogService,
        IMapper mapper)
    {
        _httpServiceInstance = httpServiceInstance ?? throw new ArgumentNullException(nameof(httpServiceInstance));

        _logger = logger ?? throw new ArgumentNullException(nameof(logger));

        _notificationServiceInstance = notificationServiceInstance ?? throw new ArgumentNullException(nameof(notificationServiceInstance));

        _dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));

        _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));

        SearchCommand = new AsyncDelegateCommand(ExecuteSearchAsync, CanExecuteSearch);
        CloseDialogCommand = new DelegateCommand(OnDialogClose);
    }

    private void OnDialogClose()
    {
        // Closes with Cancel and passes no result parameters.
        RequestClose.Invoke(ButtonResult.Cancel);
    }

    #region Properties

    /// <summary>
    /// Property SearchTerm
    /// </summary>
    public string? SearchTerm
    {
        get => _searchTerm;
        set
        {
            // SetProperty's return value is ignored, so the command is re-evaluated on every
            // assignment.
            SetProperty(ref _searchTerm, value);
            ((AsyncDelegateCommand)SearchCommand).RaiseCanExecuteChanged(); // Update command executability
        }
    }



    /// <summary>
    /// Property SearchResults
    /// </summary>
    public IEnumerable<JobFolderScan> SearchResults => _searchResults;


    /// <summary>
    /// Property SearchCommand
    /// </summary>
    public System.Windows.Input.ICommand SearchCommand { get; }

    #endregion

    #region Execute Methods

    /// <summary>
    /// Executes the job search using SearchTerm
    /// </summary>
    private async Task ExecuteSearchAsync()
    {
        // Set before the try so that finally always resets it.
        IsBusy = true;

        try
        {
            // Define the API endpoint and parameters
            const string url = "jobfolders/search?searchTerm={searchTerm}";
            // The term is URL-encoded before it is substituted into the query string.
            var endpoint = url.Replace("{searchTerm}", Uri.EscapeDataString(SearchTerm ?? string.Empty));

            // Cleared before the request, so an empty or failed search leaves no stale results on
            // screen.
            _searchResults.Clear();

            // Fetch the data from the API
            var results = await _httpServiceInstance.GetAsync<IList<JobFolderScanDto>>(endpoint);

            // An empty result is only logged, and the already cleared collection stays in place.
            if (results.Count == 0)
            {
                _logger.LogInformation($"No job folders found matching search term: {SearchTerm}",
                    SearchTerm);
            }
            else
            {
                // Mapping produces a new collection instance, so the property-changed notification
                // below is what makes the view pick it up.
                _searchResults = _mapper.Map<ObservableCollection<JobFolderScan>>(results);
            }
            RaisePropertyChanged(nameof(SearchResults)); // Notify UI of the updated results
        }
        catch (Exception e)
        {
            _logger.LogError(e, $"Error while searching for job folders with term: {SearchTerm}", SearchTerm);

            // The exception is attached to the dialog along with the fixed message.
            await _dialogService.ShowErrorDialogAsync("Unable to connect to PortalAPI. Please check your internet connection or try again later.", e);
        }
        finally
        {
            IsBusy = false;
        }
    }

    protected override string DefaultTitle { get; } = "Find Job";

    public System.Windows.Input.ICommand CloseDialogCommand { get; }

    #endregion
}
