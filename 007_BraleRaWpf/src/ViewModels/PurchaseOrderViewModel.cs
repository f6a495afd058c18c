/*
 * Builds or refreshes a purchase-order spreadsheet for the currently loaded job. Generate deletes
 * any recorded PO spreadsheet and copies a fresh one from a configured template. Overwrite clears
 * five named tabs of the existing spreadsheet and rewrites them in place. Both run on the UI
 * dispatcher under a spinner and build a request with GeneratePORequestMethodAsync from job-folder
 * files and portal API calls. CreateAsync then writes that request into the sheet, stores its URL
 * and sends a tab-specific link to the portal. Job data change notifications keep the bound
 * SheetsId and SheetsBomUrl current until Dispose unsubscribes.
 */
using BraleRa.Wpf.Infrastructure;
using BraleRa.Wpf.Model;
using BraleRa.Wpf.Properties;
using BraleRa.Wpf.Services;
using BraleRa.Wpf.Services.FileParser;
using BraleRa.Wpf.Services.PrismDialogService;
using BraleRa.Wpf.Services.SheetsWriters;
using BraleRa.Wpf.Utilities;

using CaltaNia.Models;
using CaltaNia.Models.Assemblies;
using CaltaNia.Models.Bom;
using CaltaNia.Models.Ship;
using CaltaNia.Services.Assemblies;
using CaltaNia.Services.Ship;
using CaltaNia.Services.Siz;

using ALTENOR.Common.Services;

using Microsoft.Extensions.Logging;

using Newtonsoft.Json;

using Prism.Commands;
using Prism.Dialogs;

using SpreadsheetUtil;

using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace BraleRa.Wpf.ViewModels
{
    /// <summary>
    /// Implements IJobDataListener so the job data service can call OnJobDataChangedAsync when the
    /// loaded job changes.
    /// </summary>
    public class PurchaseOrderViewModel : JobBaseViewModel, IJobDataListener
    {
        private readonly INotificationService _notificationService;
        private readonly ISpinnerService _spinnerService;
        private readonly IJobDataService _jobDataService;
        private readonly IPortalApi _portalApInstance;
        private readonly IBrowserService _browserService;
        private readonly IHttpService _httpService;
        private readonly ILogger<PurchaseOrderViewModel> _logger;
        private readonly IDialogService _dialogService;
        private readonly IFileParserService _fileParserService;
        private readonly IMbsColorService _mbsColorService;

        public ICommand VisitUrlCommand { get; }

        /// <summary>
        /// Keys are zip codes sent to the distance lookup; values are the labels written into
        /// ShippingPortPrime, ordered by distance from the ship-to zip.
        /// </summary>
        Dictionary<string, string> portsPrime = new Dictionary<string, string>() {
            { "77029", "HOUSTON (USHOU) - Texas (TX)" },
            { "33316", "PORT EVERGLADES (USPEF) - Florida (FL)" },
            { "90815", "LONG BEACH (USLGB) - California (CA)" },
            { "23510", "NORFOLK (USORF) - Virginia (VA)" },
            { "21222", "BALTIMORE (USBAL) - Maryland (MD)" },
            { "10007", "NEW YORK (USNYC) - New York (NY)" },
            { "94607", "OAKLAND (USOAK) - California (CA)" },
            { "97218", "PORTLAND, OR (USPDX) - Oregon (OR)" },
            { "31408", "SAVANNAH (USSAV) - Georgia (GA)" },
            { "98121", "SEATTLE (USSEA) - Washington (WA)" }
        };

        /// <summary>
        /// Same role as portsPrime, but its entries end up in ShippingPortSecondary.
        /// </summary>
        Dictionary<string, string> portsSecondary = new Dictionary<string, string>() {
            { "02127", "BOSTON (USBOS) - Massachusetts (MA)" },
            { "29401", "CHARLESTON (USCHS) - South Carolina (SC)" },
            { "39501", "GULFPORT (USGPT) - Mississippi (MS)" },
            { "32206", "JACKSONVILLE (USJAX) - Florida (FL)" },
            { "90731", "LOS ANGELES (USLAX) - California (CA)" },
            { "33132", "MIAMI (USMIA) - Florida (FL)" },
            { "36602", "MOBILE (USMOB) - Alabama (AL)" },
            { "70130", "NEW ORLEANS (USMSY) - Louisiana (LA)" },
            { "19134", "PHILADELPHIA (USPHL) - Pennsylvania (PA)" },
            { "93041", "PORT HUENEME (USNTD) - California (CA)" },
            { "23704", "PORTSMOUTH (USPTM) - Virginia (VA)" },
            { "98421", "TACOMA (USTIW) - Washington (WA)" },
            { "33602", "TAMPA (USTPA) - Florida (FL)" },
            { "19801", "WILMINGTON, DE (USILG) - Delaware (DE)" },
            { "28412", "WILMINGTON, NC (USILM) - North Carolina (NC)" }
        };

        public PurchaseOrderViewModel(INotificationService notificationService,
            ISpinnerService spinnerService,
            IJobDataService jobDataService,
            IPortalApi portalApInstance,
            IBrowserService browserService,
            IHttpService httpService,
            ILogger<PurchaseOrderViewModel> logger,
            IDialogService dialogService,
            IFileParserService fileParserService,
            IMbsColorService mbsColorService)
        {
            _notificationService = notificationService;
            _jobDataService = jobDataService;
            // Registration happens at construction and is undone only in Dispose, so each instance
            // receives change notifications for its whole lifetime.
            _jobDataService.Subscribe(this);
            _spinnerService = spinnerService;
            _portalApInstance = portalApInstance;
            _browserService = browserService;
            _httpService = httpService;
            _logger = logger;
            _fileParserService = fileParserService;
            _mbsColorService = mbsColorService;

            // The command parameter is passed through unchanged to the browser service.
            VisitUrlCommand = new DelegateCommand<object>(VisitUrl);
            _dialogService = dialogService;
        }

        private void VisitUrl(object url)
        {
            _browserService.VisitUrl(url);
        }

        /// <summary>
        /// Always asks for confirmation, because the listed tabs are cleared before they are
        /// rewritten. Only failures from OverWritePOAsync are caught here, not failures of the
        /// dialog itself.
        /// </summary>
        protected override async void Overwrite()
        {
            var dialogResult = await _dialogService.ShowConfirmDialogAsync(new ConfirmDialogParameters("Overwrite PO", "Are you sure you want to overwrite the PO?" +
                "\nThe BOM and Job Info tabs will be cleared\nand the latest data will be used instead."
                , new List<DialogButtonOption> { new DialogButtonOption(ButtonIDs.YES, ButtonResult.Yes), new DialogButtonOption(ButtonIDs.NO, ButtonResult.No) }));

            // Any other result, including No, leaves the spreadsheet untouched.
            if (dialogResult.Result == ButtonResult.Yes)
            {
                try
                {
                    await OverWritePOAsync();
                }
                catch (Exception ex)
                {
                    await _dialogService.ShowErrorDialogAsync(ex.ToString(), ex);
                    _logger.LogError(ex, "Error in generating PO for the job number: " + _jobDataService.Data?.JobNumber);
                }
            }
        }

        /// <summary>
        /// Confirmation is asked only when a PO id is already recorded, since regeneration deletes
        /// that spreadsheet. With no id it generates directly and relies on GeneratePOAsync's own
        /// error handling.
        /// </summary>
        protected override async void Generate()
        {
            if (!string.IsNullOrEmpty(SheetsId))
            {
                var dialogResult = await _dialogService.ShowConfirmDialogAsync(new ConfirmDialogParameters("Generate PO", "Are you sure you want to regenerate the PO?" +
                    "\nThe current PO will be deleted and a new PO\nwill be created using the latest PO template."
                    , new List<DialogButtonOption> { new DialogButtonOption(ButtonIDs.YES, ButtonResult.Yes), new DialogButtonOption(ButtonIDs.NO, ButtonResult.No) }));

                if (dialogResult.Result == ButtonResult.Yes)
                {
                    try
                    {
                        await GeneratePOAsync();
                    }
                    catch (Exception ex)
                    {
                        await _dialogService.ShowErrorDialogAsync(ex.ToString(), ex);
                        _logger.LogError(ex, "Error in generating PO for the job number: " + _jobDataService.Data?.JobNumber);
                    }
                }
            }
            else
            {
                await GeneratePOAsync();
            }
        }

        /// <summary>
        /// Shared final step of Generate and Overwrite. For example, job number 1234 and customer
        /// "North Yard" give the name "PO-1234-NorthYard". An empty job number or customer name
        /// drops that part together with its dash.
        /// </summary>
        private async Task CreateAsync(GeneratePORequest request, Sheets sheets, string credentials, bool duplicateSpreadsheet)
        {
            string ponum = string.IsNullOrEmpty(request.JobData.JobNumber) ? string.Empty : "-" + request.JobData.JobNumber;
            string customerName = string.IsNullOrEmpty(_jobDataService.Data.CustomerName) ? string.Empty : "-" + _jobDataService.Data.CustomerName.Replace(" ", string.Empty);
            string templateUrl = ConfigurationManager.AppSettings["DefaultSheetsTemplatePoUrl"] ?? string.Empty;

            // A missing template setting stops here, before anything is written. On the Generate
            // path, any previous spreadsheet has already been deleted by the time this check runs.
            if (string.IsNullOrEmpty(templateUrl))
            {
                await _notificationService.ShowMessageAsync("Google Sheet Template URL is missing. Contact support.");
                _logger.LogWarning("Google Sheet Template URL is missing.");
                return;
            }

            var templateId = Util.GetIdFromUrl(templateUrl);

            // When false (Overwrite), sheets already points at the loaded spreadsheet. When true,
            // the template is copied under the new name into the folder set by
            // GoogleDriveQuotesFolderId.
            if (duplicateSpreadsheet)
            {
                await sheets.DuplicateSpreadsheet(templateId, "PO" + ponum + customerName, credentials, ConfigurationManager.AppSettings["GoogleDriveQuotesFolderId"]);
            }

            bool isMetric = DtMethodReader.ReadIsMetric(_jobDataService.FolderPath);
            // The writer fills job info, replacement strings, shipping and BOM from the request in
            // this order. MirrorPunches and the metric flag read from the job folder shape only
            // the BOM output.
            SheetsPOWriter sheetsPOWriter = new SheetsPOWriter(sheets, request);
            sheetsPOWriter.WriteJobInfo();
            sheetsPOWriter.WriteReplacementStrings();
            sheetsPOWriter.WriteShipping();
            sheetsPOWriter.WriteBom(MirrorPunches, isMetric);
            // SaveQuoteUrlToPortalAsync builds its link from Data.SheetsPoUrl, so this URL update
            // comes before it.
            await _jobDataService.SetPoUrlAsync(sheets.Url);

            await SaveQuoteUrlToPortalAsync(sheets);
            await _notificationService.ShowMessageAsync("PO Sheet created.");
            _logger.LogInformation("PO Sheet created.");
        }

        /// <summary>
        /// Picks the first tab whose title starts with the dealer code, or else the first tab. It
        /// then replaces the URL's query with a gid fragment, so ".../edit?x=1" becomes
        /// ".../edit#gid=42" for sheet id 42, and PUTs that link to
        /// jobinfo/quoteurl/&lt;JobLogicalId&gt;.
        /// </summary>
        private async Task SaveQuoteUrlToPortalAsync(Sheets sheets)
        {
            try
            {
                // An empty title list makes First throw; the catch below shows and logs that
                // failure.
                var titles = sheets.GetSheetTitles();
                var title = titles.FirstOrDefault(t => t.StartsWith(_jobDataService.Data.DealerCode)) ?? titles.First();
                int sheetId = sheets.GetSheetId(title);

                var uriBuild = new UriBuilder(_jobDataService.Data.SheetsPoUrl);
                uriBuild.Query = string.Empty; ;
                uriBuild.Fragment = $"gid={sheetId}";

                await _httpService.PutAsync<string>("jobinfo/quoteurl/{jobLogicalId}".Replace("{jobLogicalId}", _jobDataService.JobLogicalId.ToString()), uriBuild.Uri.AbsoluteUri);
                _logger.LogInformation("Saved Quote URL to Portal CRM.");
            }
            catch (Exception ex)
            {
                // Errors are shown and logged but not rethrown, so CreateAsync still reports the
                // PO sheet as created.
                await _dialogService.ShowErrorDialogAsync(ex.ToString(), ex);
                _logger.LogError(ex, ex.Message);
            }
        }

        /// <summary>
        /// Both properties return null while no job data is loaded, and SheetsBomUrl exposes the PO
        /// URL.
        /// </summary>
        public string SheetsId => _jobDataService.Data?.SheetsPoId;
        public string SheetsBomUrl => _jobDataService.Data?.SheetsPoUrl;

        /// <summary>
        /// Only PropertiesChanged re-raises the two bound properties; other change types are
        /// ignored. The work is synchronous, so a completed task is returned.
        /// </summary>
        public Task OnJobDataChangedAsync(JobDataChangedEventArgs e)
        {
            if (e.ChangeType == JobDataChangeType.PropertiesChanged)
            {
                RaisePropertyChanged(nameof(SheetsId));
                RaisePropertyChanged(nameof(SheetsBomUrl));
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Returns silently when no job is loaded. Dispatcher.Invoke returns the Task of the async
        /// lambda, so the outer await lasts until the spinner is released.
        /// </summary>
        private async Task GeneratePOAsync()
        {
            if (_jobDataService.Data is null)
            {
                return;
            }

            await Application.Current.Dispatcher.Invoke(async () =>
            {
                await _spinnerService.Engage(nameof(GeneratePOAsync));

                try
                {
                    //create request per MBS
                    var request = await GeneratePORequestMethodAsync();
                    // A null request has usually already produced an error dialog. Throwing turns
                    // it into a second, shorter message from the catch below.
                    if (request is null)
                    {
                        throw new InvalidOperationException("PO request failed.");
                    }

                    //need sheets
                    string credentials = Resources.Credentials;
                    var sheets = await Sheets.Create(credentials);

                    // A recorded id is checked against the spreadsheet store before deletion. A
                    // stale id therefore leads straight to creating a new copy without any delete
                    // call.
                    bool exists = !string.IsNullOrEmpty(_jobDataService.Data.SheetsPoId);
                    if (exists)
                    {
                        exists = await sheets.IsSpreadsheetExist(_jobDataService.Data.SheetsPoId, credentials);
                    }

                    if (exists)
                    {
                        await sheets.DeleteSpreadsheet(_jobDataService.Data.SheetsPoId, credentials);
                    }

                    await CreateAsync(request, sheets, credentials, true);
                }
                catch (Exception ex)
                {
                    await _dialogService.ShowErrorDialogAsync("Unable to generate purchase order. " + ex.Message, ex);
                    _logger.LogError(ex, "Error in generating PO for the job number: " + _jobDataService.Data?.JobNumber);
                }
                finally
                {
                    // Release sits in finally so the spinner engaged above is freed on success, on
                    // failure, and when CreateAsync returns early.
                    await _spinnerService.Release(nameof(GeneratePOAsync));
                }
            });
        }

        private async Task OverWritePOAsync()
        {
            // Unlike Generate, this path returns quietly on a null request. It needs an existing
            // SheetsPoId, but only checks for one after the request and Sheets client are built.
            await Application.Current.Dispatcher.Invoke(async () =>
            {
                await _spinnerService.Engage(nameof(OverWritePOAsync));

                try
                {
                    //create request per MBS
                    var request = await GeneratePORequestMethodAsync();
                    if (request is null)
                    {
                        return;
                    }

                    string credentials = Resources.Credentials;
                    var sheets = await Sheets.Create(credentials);

                    if (string.IsNullOrEmpty(_jobDataService?.Data?.SheetsPoId))
                    {
                        await _notificationService.ShowWarningAsync("Must use template, no PO detected.");
                        _logger.LogWarning("Must use template, no PO detected.");
                        return;
                    }

                    //load
                    await sheets.LoadSpreadsheet(_jobDataService.Data.SheetsPoId);

                    // These names must match tabs in the PO spreadsheet. Any other tab keeps its
                    // content across an overwrite.
                    var list = new List<string>
                        {
                            "JobInfo",
                            "Summary",
                            "Strings",
                            "ShipData",
                            "BOM"
                        };

                    await sheets.ClearSpreadsheetAsync(_jobDataService.Data.SheetsPoId, list);

                    // False skips template duplication, so the cleared spreadsheet is rewritten
                    // under its existing id and URL.
                    await CreateAsync(request, sheets, credentials, false);
                }
                catch (Exception ex)
                {
                    await _dialogService.ShowErrorDialogAsync(ex.ToString(), ex);
                    _logger.LogError(ex, ex.Message);
                }
                finally
                {
                    await _spinnerService.Release(nameof(OverWritePOAsync));
                }
            });
        }

        /// <summary>
        /// Returns null after showing an error whenever a required step fails. When the job has no
        /// job number, the portal section is skipped entirely and the method also ends with null.
        /// </summary>
        private async Task<GeneratePORequest?> GeneratePORequestMethodAsync()
        {
            try
            {
                var config = JsonConvert.DeserializeObject<Config>(Resources.ConfigBomSummary ?? string.Empty);
                string folderPath = _jobDataService.FolderPath;

                var request = new GeneratePORequest()
                {
                    Config = config,
                    JobData = _jobDataService.Data,
                    Shipper = ShipIniReader.Read(folderPath),
                };

                // A piece with category value 1000 or Unknown only triggers a warning; the pieces
                // stay in the request.
                if (request.Shipper.Pieces.Any(x => (int)x.ShipperCategory == 1000 || x.ShipperCategory == ShipperCategory.Unknown))
                {
                    await _notificationService.ShowWarningAsync("Unknown parts detected, review PO BOM Tab");
                }

                var iniJobResult = AssembliesReader.Read(folderPath, false);

                // The warning lists the duplicate sections reported by the reader, both on screen
                // and in the log.
                if (iniJobResult.DuplicateFileSections.Any())
                {
                    await _notificationService.ShowWarningAsync("Duplicate INI sections removed: " + iniJobResult.GetDuplicateFileSectionsString());
                    _logger.LogWarning("Duplicate INI sections removed: " + iniJobResult.GetDuplicateFileSectionsString());
                }

                // Punches come from the assemblies read above.
                request.Punches = new BomGeneratePunches(iniJobResult.AssembliesJob);

                if (!string.IsNullOrEmpty(_jobDataService.Data.JobNumber))
                {
                    try
                    {
                        // A portal failure is shown here but not rethrown. The null check that
                        // follows covers both a thrown exception and a null result, and stops the
                        // build.
                        request.JobInfo = await _portalApInstance.RunAsync(_jobDataService.Data.DealerCode, _jobDataService.Data.JobNumber);
                    }
                    catch (Exception ex)
                    {
                        await _dialogService.ShowErrorDialogAsync(ex.ToString(), ex);
                        _logger.LogError(ex, ex.Message);
                    }

                    if (request.JobInfo is null)
                    {
                        await _dialogService.ShowErrorDialogAsync("Unable to load job info from Portal.");
                        _logger.LogError("Unable to load job info from Portal.");
                        return null;
                    }

                    //ReplacementStrings api
                    try
                    {
                        // Portal replacement strings form the base list, and the helper calls
                        // below rewrite it.
                        var replacementStrings = await _portalApInstance.RunReplacementStringsAsync(_jobDataService.Data.DealerCode, _jobDataService.Data.JobNumber);
      
                        request.ReplacementStrings = ReplacementStringHelper.ConvertToEntries(replacementStrings);

                        // CALCULATE REPLACEMENT STRINGS OF BUILDING MODELS
                        try
                        {
                            var descCtrl = (await _fileParserService.ParseFileAsync<DesCtrlSummary>(Path.Combine(folderPath,"DESCTRL.IN"))).Data;
                            var bldg = new BuildingModel(descCtrl);
                            request.ReplacementStrings = ReplacementStringHelper.ApplyBuildingModelValues(bldg, request.ReplacementStrings);
                            request.ReplacementStrings = ReplacementStringHelper.ApplyDesCtrlColorValues(descCtrl, request.ReplacementStrings, _mbsColorService);
                            request.ReplacementStrings = ReplacementStringHelper.ApplyColorChoiceValues(descCtrl, request.ReplacementStrings);
                        }
                        catch (Exception ex) 
                        {
                            await _dialogService.ShowErrorDialogAsync(ex.ToString(), ex);
                            _logger.LogError(ex, ex.Message);
                        }

                        //Insulation api
                        try
                        {
                            // A null insulation result is turned into an exception so it gets the
                            // same dialog as a failed call. Processing continues either way.
                            request.ShippingInsulation = await _portalApInstance.RunInsulationAsync(_jobDataService.Data.DealerCode, _jobDataService.Data.JobNumber);

                            if (request.ShippingInsulation is null)
                            {
                                throw new Exception("Unable to load insulation for this job. Check server's event viewer for logs.");
                            }
                        }
                        catch (Exception ex)
                        {
                            await _dialogService.ShowErrorDialogAsync(ex.ToString(), ex);
                        }

                        // Ship-to zip and destination come from the replacement strings, so they
                        // depend on the portal call above.
                        string? zipCode = request.ReplacementStrings["_ShipToZip"].Value;
                        request.Destination = request.ReplacementStrings["_ShipToStreetCityZip"].Value;

                        // CALCULATE DISTANCES USING ZIP CODES
                        var zipCodesList = new List<string>() { "78155", "77060" };
                        zipCodesList.AddRange(portsPrime.Keys);
                        zipCodesList.AddRange(portsSecondary.Keys);
                        var zipCodes = await _portalApInstance.RunZipCodesAsync(zipCode, zipCodesList);
                        request.ShippingBuilding.Add("SeguinMiles", (zipCodes["78155"].Distance.Value).ToString("0.0"));
                        request.ShippingBuilding.Add("HoustonMiles", (zipCodes["77060"].Distance.Value).ToString("0.0"));

                        // Only results whose zip is a prime-port key are kept. They are added in
                        // ascending distance order under the port label rather than the zip.
                        foreach (var item in zipCodes.Where(x => portsPrime.Keys.Contains(x.Key)).OrderBy(x => x.Value.Distance))
                        {
                            request.ShippingPortPrime.Add(portsPrime[item.Key], item.Value.Distance.Value.ToString("0.0"));
                        }

                        // Same ordering and formatting as the prime ports, written to
                        // ShippingPortSecondary.
                        foreach (var item in zipCodes.Where(x => portsSecondary.Keys.Contains(x.Key)).OrderBy(x => x.Value.Distance))
                        {
                            request.ShippingPortSecondary.Add(portsSecondary[item.Key], item.Value.Distance.Value.ToString("0.0"));
                        }

                        return request;
                    }
                    catch (Exception ex)
                    {
                        // Any failure in this block, such as the zip-distance lookup, is reported
                        // here. Control then falls through to return null.
                        await _dialogService.ShowErrorDialogAsync("Generate PO Failed " + ex.Message, ex);
                        _logger.LogError(ex, "Generate PO Failed");
                    }
                }
            }
            catch (Exception ex)
            {
                await _dialogService.ShowErrorDialogAsync("Generate PO Failed " + ex.Message, ex);
                _logger.LogError(ex, "Generate PO Failed");
            }

            return null;
        }

        /// <summary>
        /// Ends the subscription made in the constructor before base disposal runs.
        /// </summary>
        public override void Dispose()
        {
            _jobDataService.UnSubscribe(this);
            base.Dispose();
        }
    }
}
