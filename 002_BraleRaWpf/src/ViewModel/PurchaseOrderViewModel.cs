/*
 * Builds a purchase-order Google Sheet for the current job from the BOM.OUT summary in the job
 * folder, enriched with data fetched from the portal. Create fills a GeneratePORequest: it reads
 * the BOM, fetches job info, replacement strings and insulation when a job number is set, then
 * asks the portal for mileage from the ship-to zip to two fixed zips and every listed port. It
 * then reloads the spreadsheet already recorded for the job or copies a template, and writes each
 * section through SheetsPOWriter. Finally it stores the sheet id and URLs in the job data, posts a
 * link to one tab to the portal and saves the data to the ini.
 */
using BraleRa.Wpf.Enumerations;
using BraleRa.Wpf.Services;
using GalviVia.Bom;
using SpreadsheetUtil;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Threading.Tasks;

namespace BraleRa.Wpf.ViewModel
{
    public class PurchaseOrderViewModel : JobBaseViewModel
    {
        /// <summary>
        /// Maps port zip codes to display labels. The keys are sent for distance lookup, and the
        /// labels become the keys of ShippingPortPrime.
        /// </summary>
        private readonly Dictionary<string, string> portsPrime = new()
        {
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
        /// Same shape as portsPrime, for the secondary list. No zip appears in both dictionaries,
        /// so each returned distance lands in exactly one group.
        /// </summary>
        private readonly Dictionary<string, string> portsSecondary = new()
        {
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

        public PurchaseOrderViewModel(JobDataViewModel jobData) : base(jobData)
        {            
        }

        /// <summary>
        /// Reuses the PO sheet already recorded for the job instead of copying a template.
        /// </summary>
        protected override async void Overwrite()
        {
            await Create(true);
        }

        /// <summary>
        /// Copies the template into a new spreadsheet.
        /// </summary>
        protected override async void Generate()
        {
            await Create(false);
        }

        private async Task Create(bool overwrite)
        {
            // Engaged before the try, so the finally releases it on every exit from the try,
            // including the early returns.
            Services.SpinnerService.Engage();

            try
            {
                var summary = new BomSummary(JobData.FolderPath);

                // Stops before any portal call when the BOM file is absent.
                if (!summary.FileExists())
                {
                    NotificationService.ShowError("Could not open BOM.OUT in Job Folder.");
                    Serilog.Log.Error("Could not open BOM.OUT in Job Folder.");

                    return;
                }

                var request = new GeneratePORequest
                {
                    Config = Config,
                    JobData = JobData.Data,
                    Summary = summary,
                };

                // Fills request.FilteredSummary from request.Summary, using Config.
                BomReader.Read(request.Summary, request.FilteredSummary, request.Config);

                // Portal data is fetched only when a job number is set.
                if (!string.IsNullOrEmpty(JobData.JobNumber))
                {
                    try
                    {
                        request.JobInfo = await Services.PortalApi.RunAsync(JobData.DealerCode, JobData.JobNumber);
                    }
                    catch (Exception ex)
                    {
                        NotificationService.ShowError(ex.ToString());
                        Serilog.Log.Error(ex.Message);
                    }

                    // A failed job-info call leaves JobInfo null, so the run ends here after the
                    // error has already been shown.
                    if (request.JobInfo is null)
                    {
                        NotificationService.ShowError("Unable to load job info from Portal.");
                        Serilog.Log.Error("Unable to load job info from Portal.");

                        return;
                    }

                    // Unlike job info, failures loading replacement strings or insulation are only
                    // reported, and the run continues.
                    try
                    {
                        request.ReplacementStrings = await Services.PortalApi.RunReplacementStringsAsync(JobData.DealerCode, JobData.JobNumber);
                    }
                    catch (Exception ex)
                    {
                        NotificationService.ShowError(ex.ToString());
                        Serilog.Log.Error(ex.ToString());
                    }

                    try
                    {
                        request.ShippingInsulation = await Services.PortalApi.RunInsulationAsync(JobData.DealerCode, JobData.JobNumber);

                        // Turns a null result into an exception so it is reported through the
                        // catch below. That catch shows the error but does not log it.
                        if (request.ShippingInsulation is null)
                        {
                            throw new Exception("Unable to load insulation for this job. Check server's event viewer for logs.");
                        }
                    }
                    catch (Exception ex)
                    {
                        NotificationService.ShowError(ex.ToString());
                    }
                }

                // The ship-to zip is the origin for every distance lookup below.
                string zip = request.ReplacementStrings["_ShipToZip"];
                request.Destination = request.ReplacementStrings["_ShipToStreetCityZip"];

                // Builds the destination list: two fixed zips, then 10 primary and 15 secondary
                // ports, for 27 entries in all.
                var zips = new List<string>(2) { "78155", "77060" };
                zips.AddRange(portsPrime.Keys);
                zips.AddRange(portsSecondary.Keys);

                var distances = await Services.PortalApi.RunZipCodesAsync(zip, zips);

                // Mileage is formatted to one decimal place, so a distance of 12.345 is stored as
                // "12.3".
                request.ShippingBuilding.Add("SeguinMiles", distances["78155"].Distance.Value.ToString("0.0"));
                request.ShippingBuilding.Add("HoustonMiles", distances["77060"].Distance.Value.ToString("0.0"));

                // Ordered by ascending distance, so the nearest primary port is added first. The
                // entry is keyed by the port label, not the zip.
                foreach (var item in distances.Where(x => portsPrime.Keys.Contains(x.Key)).OrderBy(x => x.Value.Distance))
                {
                    request.ShippingPortPrime.Add(portsPrime[item.Key], item.Value.Distance.Value.ToString("0.0"));
                }

                foreach (var item in distances.Where(x => portsSecondary.Keys.Contains(x.Key)).OrderBy(x => x.Value.Distance))
                {
                    request.ShippingPortSecondary.Add(portsSecondary[item.Key], item.Value.Distance.Value.ToString("0.0"));
                }

                // The sheets client is created from the Credentials resource string.
                var sheets = await Sheets.Create(BraleRa.Wpf.Properties.Resources.ResourceManager.GetString("Credentials"));

                var number = string.IsNullOrEmpty(JobData.JobNumber) ? string.Empty : "-" + JobData.JobNumber;
                var project = string.IsNullOrEmpty(JobData.ProjectName) ? string.Empty : "-" + JobData.ProjectName.Replace(" ", string.Empty);

                // A template URL stored on the job takes precedence over the configured default.
                var templateUrl = string.IsNullOrEmpty(request.JobData.SheetsTemplatePoUrl) ? request.Config.DefaultPOTemplate : request.JobData.SheetsTemplatePoUrl;

                if (overwrite)
                {
                    // Overwrite needs an existing sheet id. Without one the user is told to
                    // generate from the template instead.
                    if (string.IsNullOrEmpty(JobData.Data.SheetsPoId))
                    {
                        NotificationService.ShowWarning("Must use template, no PO detected.");
                        Serilog.Log.Warning("Must use template, no PO detected.");

                        return;
                    }

                    await sheets.LoadSpreadsheet(JobData.Data.SheetsPoId);
                }
                else
                {
                    if (string.IsNullOrEmpty(templateUrl))
                    {
                        NotificationService.ShowMessage("Copy and Paste the URL from a Google Sheet.");
                        Serilog.Log.Warning("Copy and Paste the URL from a Google Sheet.");

                        return;
                    }

                    // The template id is taken from the pasted URL, and the copy is placed in the
                    // Drive folder named in app settings.
                    var id = sheets.GetIdFromUrl(templateUrl);

                    var credentialsFile = BraleRa.Wpf.Properties.Resources.ResourceManager.GetString("Credentials");

                    await sheets.DuplicateSpreadsheet(id, "PO" + number + project, credentialsFile, ConfigurationManager.AppSettings["GoogleDriveQuotesFolderId"]);
                }

                var runner = new SheetsPOWriter(sheets, request);

                // Each section is written into the sheet that was just loaded or copied.
                runner.WriteJobInfo();
                runner.WriteReplacementStrings();
                runner.WriteShipping();
                runner.WriteBom(MirrorPunches);

                // Stored so that a later Overwrite can reload this same spreadsheet.
                JobData.Data.SheetsPoId = sheets.Id;
                JobData.Data.SheetsPoUrl = sheets.Url;
                JobData.Data.SheetsTemplatePoUrl = templateUrl;

                // Picks the first tab whose title starts with the dealer code, and falls back to
                // the first tab when none does.
                var sheetTitles = sheets.GetSheetTitles();
                var sheetTitle = sheetTitles.FirstOrDefault(t => t.StartsWith(JobData.DealerCode));
                sheetTitle ??= sheetTitles.First();
                var tabId = sheets.GetSheetId(sheetTitle);
                
                // Clears the query and sets the gid fragment so that the link opens the chosen
                // tab.
                var uri = new UriBuilder(JobData.Data.SheetsPoUrl)
                {
                    Query = string.Empty,
                    Fragment = $"gid={tabId}"
                };
        
                // Posts the tab link to the portal under the dealer and job number.
                await Services.PortalApi.RunQuoteUrlAsync(JobData.DealerCode, JobData.JobNumber, uri.Uri.AbsoluteUri);

                // Persists the new sheet id and URLs before the bindings are refreshed.
                JobData.SaveDataToIni();

                OnPropertyChanged(nameof(JobData));

                NotificationService.ShowMessage("PO Sheet created.");
                Serilog.Log.Information("PO Sheet created.");
            }
            catch (Exception ex)
            {
                // Catches any failure in the steps above. The full exception text is shown to the
                // user, while only the message is logged.
                NotificationService.ShowError(ex.ToString());
                Serilog.Log.Error(ex.Message);
            }
            finally 
            { 
                Services.SpinnerService.Release(); 
            }            
        }
    }
}
