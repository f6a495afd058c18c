/*
 * Builds a bill-of-materials spreadsheet for the loaded job and keeps the sheet id and URL
 * bindings in step with the shared job data. The Generate and Overwrite commands both go through
 * CreateOrOverwriteAsync, which checks the job number, loads job info from the portal and, for an
 * overwrite, asks for confirmation and deletes the old spreadsheet before calling CreateAsync.
 * CreateAsync creates and names the spreadsheet, reads the assembly and unit settings from the job
 * folder, writes the job info and BOM rows, and then stores the new URL on the server and in the
 * job data service. The instance subscribes to the job data service when constructed and
 * unsubscribes in Dispose.
 */
using BraleRa.Wpf.Infrastructure;
using Prism.Dialogs;

namespace BraleRa.Wpf.ViewModels;

public class BillOfMaterialsViewModel : JobBaseViewModel, IJobDataListener
{
    private readonly ISpinnerService _spinnerService;
    private readonly INotificationService _notificationService;
    private readonly IPortalApi _portalApi;

    private readonly IBrowserService _browserService;
    private readonly IJobDataService _jobDataService;

    private readonly IDialogService _dialogService;
    private readonly IHttpService _httpService;
    private readonly ILogger<BillOfMaterialsViewModel> _logger;
    private readonly ISheetsFactory _sheetsFactory;

    private Guid? _jobLogicalId;

    public ICommand VisitUrlCommand { get; }

    /// <summary>
    /// Leaves every service field null and VisitUrlCommand unset, so the commands and job data
    /// callbacks work only after the injecting constructor has run.
    /// </summary>
    public BillOfMaterialsViewModel()
    {
        // Restricts back-end fetching during XAML designs.
    }

    public BillOfMaterialsViewModel(INotificationService notificationService, ISpinnerService spinnerService, IJobDataService jobDataService,
        IPortalApi portalApi, ILogger<BillOfMaterialsViewModel> logger, IDialogService dialogService, IHttpService httpService, ISheetsFactory sheetsFactory
    )
    {
        _spinnerService = spinnerService;
        _notificationService = notificationService;
        _jobDataService = jobDataService;
        // Registers this instance for OnJobDataChangedAsync callbacks; Dispose removes the
        // registration, so the two calls must stay paired.
        _jobDataService.Subscribe(this);
        _portalApi = portalApi;

        // The browser service comes from the container locator rather than from a constructor
        // parameter.
        _browserService = ContainerLocator.Container.Resolve<IBrowserService>();
        _logger = logger;
        _httpService = httpService;
        _sheetsFactory = sheetsFactory;

        VisitUrlCommand = new DelegateCommand<object>(VisitUrl);
        _dialogService = dialogService;
    }

    private void VisitUrl(object url)
    {
        _browserService.VisitUrl(url);
    }

    #region Base Commands => Generate AssemblySheet

    /// <summary>
    /// The method is async void, but CreateOrOverwriteAsync catches every exception in its outer
    /// try, so nothing escapes to the caller.
    /// </summary>
    protected override async void Overwrite()
    {
        await CreateOrOverwriteAsync(true);
    }

    protected override async void Generate()
    {
        await CreateOrOverwriteAsync(false);
    }

    /// <summary>
    /// Each failure path shows an error dialog, writes a log entry and returns early. The spinner
    /// is engaged only after the job number, the portal lookup and, for an overwrite, the
    /// confirmation have all succeeded.
    /// </summary>
    public async Task CreateOrOverwriteAsync(bool isOverwrite)
    {
        try
        {
            var request = new GenerateBomRequest();

            request.JobData = _jobDataService.Data;
            request.Overwrite = isOverwrite;

            var folderPath = _jobDataService.FolderPath;
            // The shipper settings are read from the job folder before any validation, so a read
            // failure here goes to the outer catch.
            request.Shipper = ShipIniReader.Read(folderPath);

            if (string.IsNullOrEmpty(request.JobData.JobNumber))
            {
                await _dialogService.ShowErrorDialogAsync("Job number is required to create a BOM.");
                _logger.LogError("Job number is required to create a BOM.");
                return;
            }

            var jobInfo = new JobInfo();

            try
            {
                // Job info is looked up by dealer code and job number. An exception ends the
                // command here, as does a null result in the next check.
                jobInfo = await _portalApi.RunAsync(request.JobData.DealerCode, request.JobData.JobNumber);
            }
            catch (Exception ex)
            {
                await _dialogService.ShowErrorDialogAsync("Failed to overwrite Assembly Sheet.", ex);
                _logger.LogError(ex, "Unable to get te job data for job number: " + _jobDataService.Data?.JobNumber);
                return;
            }

            if (jobInfo is null)
            {
                await _dialogService.ShowErrorDialogAsync("Unable to load job info. Check dealer and job number.");
                _logger.LogError("Unable to load job info. Check dealer and job number ('" + _jobDataService.Data?.JobNumber + "').");
                return;
            }

            // The same resource credentials are used to build the sheets service, delete the old
            // spreadsheet and move the new one.
            var credentials = Properties.Resources.Credentials;

            if (isOverwrite)
            {
                var result = await _dialogService.ShowConfirmDialogAsync(new ConfirmDialogParameters("Confirmation", "The current file will be deleted, and a new one will be created.\nAre you sure you want to proceed?",
                    new List<DialogButtonOption>
                    {
                        new(ButtonIDs.YES, ButtonResult.Yes),
                        new(ButtonIDs.NO, ButtonResult.No)
                    }, width: 200, height: 480));

                // Any result other than Yes, including a closed dialog, ends the command without
                // engaging the spinner or changing anything.
                if (result.Result == ButtonResult.Yes)
                {
                    // The spinner is keyed by the method name, and the matching Release sits in
                    // finally, so the spinner is released even when an error occurs.
                    await _spinnerService.Engage(nameof(CreateOrOverwriteAsync));

                    try
                    {
                        try
                        {
                            var sheets = await _sheetsFactory.CreateAsync(credentials);
                            // The spreadsheet stored in SheetsId is deleted before the new one is
                            // created. CreateAsync handles its own errors, so the catch below only
                            // sees failures from the factory or from the delete.
                            await sheets.DeleteSpreadsheet(_jobDataService.Data.SheetsId, credentials);

                            await CreateAsync(folderPath, request, jobInfo, credentials, sheets);
                        }
                        catch (Exception ex)
                        {
                            await _dialogService.ShowErrorDialogAsync("Failed to overwrite Assembly Sheet.", ex);
                            _logger.LogError(ex, "Error in generating BOM for the job number: " + _jobDataService.Data?.JobNumber);
                        }
                    }
                    finally
                    {
                        await _spinnerService.Release(nameof(CreateOrOverwriteAsync));
                    }
                }
            }
            else
            {
                // A plain generate skips the confirmation dialog and the delete and creates a new
                // spreadsheet straight away.
                await _spinnerService.Engage(nameof(CreateOrOverwriteAsync));
                try
                {
                    try
                    {
                        var sheets = await _sheetsFactory.CreateAsync(credentials);
                        await CreateAsync(folderPath, request, jobInfo, credentials, sheets);
                    }
                    catch (Exception ex)
                    {
                        await _dialogService.ShowErrorDialogAsync("Failed to overwrite Assembly Sheet.", ex);
                        _logger.LogError(ex, "Error in generating BOM for the job number: " + _jobDataService.Data?.JobNumber);
                    }
                }
                finally
                {
                    await _spinnerService.Release(nameof(CreateOrOverwriteAsync));
                }
            }
        }
        catch (Exception ex)
        {
            await _dialogService.ShowErrorDialogAsync("Failed to overwrite Assembly Sheet.", ex);
            _logger.LogError(ex, "Error in generating BOM for the job number: " + _jobDataService.Data?.JobNumber);
        }
    }

    private async Task CreateAsync(string folderPath, GenerateBomRequest request, JobInfo jobInfo, string credentials, ISheetsService sheets)
    {
        try
        {
            //Create Sheet
            var jobNumber = string.IsNullOrEmpty(request.JobData.JobNumber) ? string.Empty : "-" + request.JobData.JobNumber;
            // Spaces are removed only from the customer name. For job "1234" and customer "Acme
            // Corp" the title becomes "BOM-1234-AcmeCorp", and with an empty customer name it
            // becomes "BOM-1234".
            var customerName = string.IsNullOrEmpty(request.JobData.CustomerName) ? string.Empty : "-" + request.JobData.CustomerName.Replace(" ", string.Empty);

            // The new spreadsheet gets three tabs, named Job Details, BOM Tracker and Summary.
            await sheets.CreateSpreadsheetAsync($"BOM{jobNumber}{customerName}", new[] { "Job Details", "BOM Tracker", "Summary" });

            var googleDriveBomFolderId = ConfigurationManager.AppSettings["GoogleDriveBomFolderId"];
            // The spreadsheet is moved only when the app setting has a value; otherwise it stays
            // where it was created.
            if (!string.IsNullOrEmpty(googleDriveBomFolderId))
            {
                await sheets.MoveSpreadsheet(googleDriveBomFolderId, credentials);
            }

            var jobParseData = AssembliesReader.Read(folderPath, false);

            // Duplicate INI sections do not stop the run; the user is warned and their names are
            // logged.
            if (jobParseData.DuplicateFileSections.Any())
            {
                await _notificationService.ShowWarningAsync("Duplicate INI sections removed: " + jobParseData.GetDuplicateFileSectionsString());
                _logger.LogWarning("Duplicate INI sections removed: " + jobParseData.GetDuplicateFileSectionsString());
            }

            // The punches come from the parsed assemblies and are also passed to the writer
            // together with the shipper.
            request.Punches = new BomGeneratePunches(jobParseData.AssembliesJob);

            var sheetsBomWriter = new SheetsBomWriter(sheets, request.Shipper, request.Punches);
            sheetsBomWriter.WriteJobInfo(jobInfo);

            // The metric flag is read from the job folder and changes how WriteBom writes the BOM.
            var isMetric = DtMethodReader.ReadIsMetric(folderPath);

            sheetsBomWriter.WriteBom(jobInfo, MirrorPunches, isMetric);

            // Update Folder BOMURL
            await _httpService.PutAsync<bool>("folder/bomurl/{folderid}".Replace("{folderid}", _jobDataService.Data.FolderId), sheets.Url);
            // The local job data is updated only after the server PUT returns. If the PUT throws,
            // the catch below shows the error and the stored URL stays unchanged.
            await _jobDataService.SetBomUrlAsync(sheets.Url);
            await _notificationService.ShowMessageAsync("BOM Sheet created.");
            _logger.LogInformation("BOM Sheet created.");
        }
        catch (Exception ex)
        {
            await _dialogService.ShowErrorDialogAsync("An error occurred while creating the BOM sheet.", ex);
            _logger.LogError(ex, "Error in CreateAsync for job: " + _jobDataService.Data?.JobNumber);
        }
    }

    #endregion Base Commands => Generate AssemblySheet

    #region    => JobDataListener

    /// <summary>
    /// Both properties read straight from the current job data, so they are null until job data is
    /// loaded.
    /// </summary>
    public string SheetsId => _jobDataService.Data?.SheetsId;
    public string SheetsBomUrl => _jobDataService.Data?.SheetsBomUrl;

    public Task OnJobDataChangedAsync(JobDataChangedEventArgs e)
    {
        // Only PropertiesChanged refreshes the bindings; all other change types are ignored.
        if (e.ChangeType == JobDataChangeType.PropertiesChanged)
        {
            RaisePropertyChanged(nameof(SheetsId));
            RaisePropertyChanged(nameof(SheetsBomUrl));
        }

        return Task.CompletedTask;
    }

    #endregion => JobDataListener

    public override void Dispose()
    {
        // The null-conditional call covers instances built with the parameterless constructor,
        // where no subscription was made.
        _jobDataService?.UnSubscribe(this);
        base.Dispose();
    }
}
