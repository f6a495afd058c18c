/*
 * Creates or refreshes the assembly spreadsheet for the current job from the BOM summary in the
 * job folder. Overwrite and Generate both run Create, which either reopens the spreadsheet whose
 * id is stored in the job data or creates a new one. It then writes the parsed INI data into it,
 * stores the new id and URL, and saves the job data. The spinner is engaged for the whole run, and
 * any exception ends as an error notification.
 */
using System;
using System.Configuration;
using System.Threading.Tasks;
using BraleRa.Wpf.Properties;
using BraleRa.Wpf.Services;
using GalviVia.Bom;
using CaltaNia.Ini;
using Serilog;
using SpreadsheetUtil;

namespace BraleRa.Wpf.ViewModel;

public class AssemblyViewModel : JobBaseViewModel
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
        // The finally block releases the spinner on every exit, including the early return when
        // the BOM file is missing.
        SpinnerService.Engage();

        try
        {
            var summary = new BomSummary(JobData.FolderPath);

            // This stops before any spreadsheet is created or loaded.
            if (!summary.FileExists())
            {
                NotificationService.ShowError("Could not open BOM.OUT in Job Folder.");
                return;
            }

            var credentials = Resources.Credentials;
            var sheets = await Sheets.Create(credentials);

            // Overwrite reuses the id saved by an earlier run. Otherwise a new spreadsheet is made
            // with four fixed tabs.
            if (overwrite)
            {
                await sheets.LoadSpreadsheet(JobData.Data.SheetsAsmId);
            }
            else
            {
                // For job "123" and project "Big Shed" the title is "PLTBOM-123-BigShed". Empty
                // parts are left out with their dash.
                var jobNumber = string.IsNullOrEmpty(JobData.JobNumber) ? string.Empty : "-" + JobData.JobNumber;
                var projectName = string.IsNullOrEmpty(JobData.ProjectName)
                    ? string.Empty
                    : "-" + JobData.ProjectName.Replace(" ", string.Empty);
                await sheets.CreateSpreadsheetAsync("PLTBOM" + jobNumber + projectName,
                    "ASMFAB", "CZEFAB", "INTFAB", "WINDFAB");
                var driveFolderId = ConfigurationManager.AppSettings["GoogleDriveAsmFolderId"];
                // The spreadsheet is moved only when the folder setting is present.
                if (!string.IsNullOrEmpty(driveFolderId)) await sheets.MoveSpreadsheet(driveFolderId, credentials);
            }

            var ini = IniReader.Read(summary);
            var writer = new IniWriterSheets(sheets, summary);
            await writer.WriteJob(ini);

            // Storing the id before SaveDataToIni is what lets a later Overwrite reopen this same
            // spreadsheet.
            JobData.Data.SheetsAsmId = sheets.Id;
            JobData.Data.SheetsAsmUrl = sheets.Url;

            {
                JobData.SaveDataToIni();
                OnPropertyChanged(nameof(JobData));
            }

            NotificationService.ShowMessage("Assembly Sheet created.");
            Log.Information("Assembly Sheet created.");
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

    public AssemblyViewModel(JobDataViewModel jobData) : base(jobData)
    {
    }
}
