/*
 * Creates the job's assembly spreadsheet from the INI assembly data in the job folder, either
 * fresh or, after the user confirms, by first deleting the existing sheet. Overwrite and Generate
 * both enter CreateOrOverwriteAsync, which builds a sheets client from resource credentials, wraps
 * the work in the spinner, and reports failures through the error dialog and the logger.
 * CreateAsync names and creates the spreadsheet, optionally moves it, writes the parsed job, then
 * records the new URL locally and on the server. Job data change notifications refresh the bound
 * sheet id and URL until Dispose unsubscribes.
 */
using System.Windows.Input;
using Prism.Commands;
using Prism.Dialogs;
using Microsoft.Extensions.Logging;
using System.Configuration;
using BraleRa.Wpf.Infrastructure;
using BraleRa.Wpf.Services;
using BraleRa.Wpf.Services.PrismDialogService;
using BraleRa.Wpf.Services.SheetsWriters;
using CaltaNia.Services.Assemblies;
using Prism.Ioc;
using BraleRa.Wpf.Properties;

namespace BraleRa.Wpf.ViewModels;

public class AssemblyViewModel : JobBaseViewModel, IJobDataListener
{
    private readonly IDialogService _dialogService;
    private readonly INotificationService _notificationService;
    private readonly ISpinnerService _spinnerService;
    private readonly IBrowserService _browserService;
    private readonly IJobDataService _jobDataService;
    private readonly IHttpService _httpService;
    private readonly ILogger<AssemblyViewModel> _logger;

    public ICommand VisitUrlCommand { get; }

    public AssemblyViewModel(
        INotificationService notificationService,
        ISpinnerService spinnerService,
        IJobDataService jobDataService,
        IHttpService httpService,
        ILogger<AssemblyViewModel> logger,
        IDialogService dialogService)
    {
        _browserService = ContainerLocator.Container.Resolve<IBrowserService>();
        _notificationService = notificationService;
        _spinnerService = spinnerService;
        _jobDataService = jobDataService;
        // Dispose undoes this registration, so the view model must be disposed to stop receiving
        // OnJobDataChangedAsync calls.
        _jobDataService.Subscribe(this);
        _logger = logger;
        _httpService = httpService;
        VisitUrlCommand = new DelegateCommand<object>(VisitUrl);
        _dialogService = dialogService;
    }

    private void VisitUrl(object url)
    {
        _browserService.VisitUrl(url);
    }

    /// <summary>
    /// Both overrides only pick the mode. All prompting, spinner handling and error reporting
    /// happen in CreateOrOverwriteAsync.
    /// </summary>
    protected override async void Overwrite()
    {
        await CreateOrOverwriteAsync(true);
    }

    protected override async void Generate()
    {
        await CreateOrOverwriteAsync(false);
    }

    private async Task CreateOrOverwriteAsync(bool isOverwrite)
    {
        // The same credentials string is used for client creation and again for the delete and
        // move calls.
        var credentials = Resources.ResourceManager.GetString("Credentials");
        SpreadsheetUtil.Sheets sheets;
        try
        {
            // If the client cannot be created, the error is shown and logged and the method
            // returns before any confirmation or spinner.
            sheets = await SpreadsheetUtil.Sheets.Create(credentials);
        }
        catch (Exception exception)
        {
            await _dialogService.ShowErrorDialogAsync(
                isOverwrite ? "Failed to overwrite Assembly Sheet." : "Failed to create Assembly Sheet.",
                exception);
            _logger.LogError(exception,
                "Error in creating sheets client for the job: " + _jobDataService.Data?.JobNumber);
            return;
        }

        if (isOverwrite)
        {
            var parameters = new ConfirmDialogParameters(
                "Confirmation",
                "The current file will be deleted, and a new one will be created.\nAre you sure you want to proceed?",
                new List<DialogButtonOption>
                {
                    new(ButtonIDs.YES, ButtonResult.Yes),
                    new(ButtonIDs.NO, ButtonResult.No)
                },
                200,
                480);
            // Only a Yes answer proceeds. Any other result leaves the existing sheet untouched and
            // never engages the spinner.
            var result = await _dialogService.ShowConfirmDialogAsync(parameters);
            if (result.Result == ButtonResult.Yes)
            {
                await _spinnerService.Engage(nameof(CreateOrOverwriteAsync));

                try
                {
                    // Perform the deletion and recreation of the Assembly Sheet
                    await sheets.DeleteSpreadsheet(_jobDataService.Data.SheetsAsmId, credentials);
                    // Deletion comes first. CreateAsync reports its own failures, so this catch
                    // handles errors from the deletion step.
                    await CreateAsync(_jobDataService.FolderPath, credentials, sheets);
                }
                catch (Exception exception)
                {
                    // Show error dialog if overwrite operation fails
                    await _dialogService.ShowErrorDialogAsync(
                        "Failed to overwrite Assembly Sheet.",
                        exception);
                    _logger.LogError(exception,
                        "Error in overwriting assembly sheet for the job: " + _jobDataService.Data?.JobNumber);
                }
                finally
                {
                    // Ensure spinner release happens even if an error occurs
                    await _spinnerService.Release(nameof(CreateOrOverwriteAsync));
                }
            }
        }
        else
        {
            try
            {
                // Engage sits inside the try, so the finally releases the spinner even if engaging
                // throws.
                await _spinnerService.Engage(nameof(CreateOrOverwriteAsync));
                await CreateAsync(_jobDataService.FolderPath, credentials, sheets);
            }
            catch (Exception exception)
            {
                // Show error dialog if creation operation fails
                await _dialogService.ShowErrorDialogAsync(
                    "Failed to create Assembly Sheet.",
                    exception);
                _logger.LogError(exception,
                    "Error in creating assembly sheet for the job: " + _jobDataService.Data?.JobNumber);
            }
            finally
            {
                // Ensure spinner release happens even if an error occurs
                await _spinnerService.Release(nameof(CreateOrOverwriteAsync));
            }
        }
    }

    private async Task CreateAsync(string folderPath, string credentials, SpreadsheetUtil.Sheets sheets)
    {
        try
        {
            // Create the spreadsheet for assembly
            var bomNo = string.IsNullOrEmpty(_jobDataService.Data.JobNumber)
                ? string.Empty
                : "-" + _jobDataService.Data.JobNumber;
            var customerName = string.IsNullOrEmpty(_jobDataService.Data.CustomerName)
                ? string.Empty
                : "-" + _jobDataService.Data.CustomerName.Replace(" ", string.Empty);

            await sheets.CreateSpreadsheetAsync(
                "PLTBOM" + bomNo + customerName,
                ["ASMFAB", "CZEFAB", "INTFAB", "WINDFAB"]);
            var asmFolderId = ConfigurationManager.AppSettings["GoogleDriveAsmFolderId"];
            // The move happens only when GoogleDriveAsmFolderId is configured.
            if (!string.IsNullOrEmpty(asmFolderId))
            {
                await sheets.MoveSpreadsheet(asmFolderId, credentials);
            }

            // Read and process the job data
            var iniJobResult = AssembliesReader.Read(folderPath, false);
            // Duplicate sections found by the reader are reported as a warning notification and a
            // log entry, and the job is still written.
            if (iniJobResult.DuplicateFileSections.Any())
            {
                await _notificationService.ShowWarningAsync(
                    $"Duplicate INI sections removed: {iniJobResult.GetDuplicateFileSectionsString()}");
                _logger.LogWarning($"Duplicate INI sections removed: {iniJobResult.GetDuplicateFileSectionsString()}");
            }
            
            var writer = new SheetsAsmWriter(sheets);
            await writer.WriteJob(iniJobResult.AssembliesJob);
            // The URL is stored through the job data service first. It is then sent by PUT to the
            // asmurl path built from the folder's FolderId.
            await _jobDataService.SetAsmUrlAsync(sheets.Url);
            await _httpService.PutAsync<bool>("folder/asmurl/{folderid}".Replace("{folderid}",
                _jobDataService.Data.FolderId), sheets.Url);

            await _notificationService.ShowMessageAsync("Assembly Sheet created.");
            _logger.LogInformation("Assembly Sheet created.");
        }
        catch (Exception exception)
        {
            // Failures from creating, moving, reading, writing or either URL update all end here,
            // so CreateAsync itself does not throw them to its caller.
            await _dialogService.ShowErrorDialogAsync(
                "Failed to create Assembly Sheet.",
                exception);
            _logger.LogError(exception, "Error in CreateAsync for job: " + _jobDataService.Data?.JobNumber);
        }
    }

    /// <summary>
    /// Both read through to the job data service and are null when no job data is loaded.
    /// </summary>
    public string? SheetsId => _jobDataService.Data?.SheetsAsmId;
    public string? SheetsBomUrl => _jobDataService.Data?.SheetsAsmUrl;

    public Task OnJobDataChangedAsync(JobDataChangedEventArgs e)
    {
        // Only PropertiesChanged refreshes these bindings. Other change types are ignored, and the
        // method completes synchronously either way.
        if (e.ChangeType == JobDataChangeType.PropertiesChanged)
        {
            RaisePropertyChanged(nameof(SheetsBomUrl));
            RaisePropertyChanged(nameof(SheetsId));
        }

        return Task.CompletedTask;
    }

    public override void Dispose()
    {
        // Unsubscribing before base cleanup stops job data changes from calling back into this
        // instance.
        _jobDataService?.UnSubscribe(this);
        base.Dispose();
    }
}
