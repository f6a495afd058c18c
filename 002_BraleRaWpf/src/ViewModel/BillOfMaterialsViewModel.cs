/*
 * Generates the BOM spreadsheet for the current job. Create checks for the BOM file and builds a
 * GenerateBomRequest. If a job number is set, it also fetches job details from the portal.
 * CreateSheets then opens the stored spreadsheet or creates a new one, writes job info and BOM
 * rows through SheetsBomWriter, and saves the new id and URL to the job data. The spinner is held
 * for the whole operation and released in finally.
 */
using System;
using System.Configuration;
using System.Threading.Tasks;
using BraleRa.Wpf.Model;
using BraleRa.Wpf.Properties;
using BraleRa.Wpf.Services;
using GalviVia.Bom;
using CaltaNia.Bom;
using Serilog;
using SpreadsheetUtil;

namespace BraleRa.Wpf.ViewModel;

public class BillOfMaterialsViewModel : JobBaseViewModel
{
    protected override async void Overwrite()
    {
        await Create(true);
    }

    protected override async void Generate()
    {
        await Create(false);
    }

    private async Task Create(bool overwrite)
    {
        SpinnerService.Engage();

        try
        {
            var summary = new BomSummary(JobData.FolderPath);

            if (!summary.FileExists())
            {
                NotificationService.ShowError("Could not open BOM.OUT in Job Folder.");
                Log.Error("Could not open BOM.OUT in Job Folder.");
                return;
            }

            var request = new GenerateBomRequest
            {
                JobData = JobData.Data,
                Summary = summary,
                Overwrite = overwrite
            };

            // Read runs on the request's summary before any sheet is opened or written.
            BomReader.Read(request.Summary, null, null);

            var jobInfo = new JobInfo();

            // retrieve job data from portal
            if (!string.IsNullOrEmpty(request.JobData.JobNumber))
            {
                try
                {
                    jobInfo = await PortalApi.RunAsync(request.JobData.DealerCode, request.JobData.JobNumber);
                }
                catch (Exception ex)
                {
                    NotificationService.ShowError(ex.ToString());
                    Log.Error(ex.Message);
                    return;
                }

                // A null result from the portal is treated as a bad dealer/job combination and
                // stops the run before any sheet is touched.
                if (jobInfo == null)
                {
                    NotificationService.ShowError("Unable to load job info. Check dealer and job number.");
                    Log.Error("Unable to load job info. Check dealer and job number.");
                    return;
                }
            }

            await CreateSheets(request, jobInfo);
            JobData.SaveDataToIni();
            OnPropertyChanged(nameof(JobData));

            Log.Information("BOM generated.");
        }
        catch (Exception ex)
        {
            NotificationService.ShowError(ex.ToString());
            Log.Error(ex.Message);
        }
        finally
        {
            SpinnerService.Release();
        }
    }

    /// <summary>
    /// Overwrite reopens the spreadsheet from the stored SheetsId. Otherwise a new
    /// "BOM-&lt;job&gt;-&lt;project&gt;" spreadsheet is created with three tabs and, if a folder
    /// setting exists, moved there.
    /// </summary>
    private async Task CreateSheets(GenerateBomRequest request, JobInfo jobInfo)
    {
        // init sheets
        var credentials = Resources.Credentials;
        var sheets = await Sheets.Create(credentials);

        if (request.Overwrite)
        {
            await sheets.LoadSpreadsheet(JobData.Data.SheetsId);
        }
        else
        {
            // For job "123" and project "Big Shed" the title is "BOM-123-BigShed".
            var jobNumber = string.IsNullOrEmpty(request.JobData.JobNumber)
                ? string.Empty
                : "-" + request.JobData.JobNumber;
            var projectName = string.IsNullOrEmpty(request.JobData.ProjectName)
                ? string.Empty
                : "-" + request.JobData.ProjectName.Replace(" ", string.Empty);
            await sheets.CreateSpreadsheetAsync("BOM" + jobNumber + projectName,
                "Job Details", "BOM Tracker", "Summary");
            var driveFolderId = ConfigurationManager.AppSettings["GoogleDriveBomFolderId"];
            if (!string.IsNullOrEmpty(driveFolderId)) await sheets.MoveSpreadsheet(driveFolderId, credentials);
        }

        // Job info is written before the BOM rows. The MirrorPunches setting from the base view
        // model is passed to the BOM writer.
        var writer = new SheetsBomWriter(sheets, request.Summary);
        writer.WriteJobInfo(jobInfo);
        writer.WriteBom(jobInfo, MirrorPunches);

        // update JobData
        JobData.Data.SheetsId = sheets.Id;
        JobData.Data.SheetsUrl = sheets.Url;

        JobData.SaveDataToIni();
        OnPropertyChanged(nameof(JobData));

        NotificationService.ShowMessage("BOM Sheet created.");
        Log.Information("BOM Sheet created.");
    }

    public BillOfMaterialsViewModel(JobDataViewModel jobData) : base(jobData)
    {
    }
}
