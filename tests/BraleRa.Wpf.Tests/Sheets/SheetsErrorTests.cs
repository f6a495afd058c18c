using BraleRa.Wpf.Utilities;
using CaltaNia.Models;
using CaltaNia.Services;

namespace BraleRa.Wpf.Tests.Sheets;

/// <summary>
/// What the spreadsheet jobs check before and around writing: the job files they read, a portal
/// that answers nothing, a PO to overwrite, and the colour-choice rules of the PO strings.
/// </summary>
public class SheetsErrorTests
{
    /// <summary>
    /// The pieces come from ship.ini (this version reads no BOM.OUT), the punches and assemblies
    /// from the *_FAB.INI files, the units from DT_METHD.SIZ: a missing one stops the job with an
    /// error naming it, and no sheet link is saved.
    /// </summary>
    [Theory]
    [InlineData(typeof(PurchaseOrderViewModel), "ship.ini")]        // the request fails
    [InlineData(typeof(PurchaseOrderViewModel), "DT_METHD.SIZ")]    // the writing fails, after the template is copied
    [InlineData(typeof(BillOfMaterialsViewModel), "ship.ini")]      // before the portal is asked
    [InlineData(typeof(BillOfMaterialsViewModel), "ASM_FAB.INI")]   // after the spreadsheet is made
    [InlineData(typeof(AssemblyViewModel), "ASM_FAB.INI")]
    public async Task MissingJobFile_FailsNamingIt(Type job, string file)
    {
        await using var rig = await SheetsRig.StartAsync(missingFile: file);
        var viewModel = (JobBaseViewModel)rig.Container.Resolve(job);

        await CommandRun.RunAsync(viewModel.GenerateCommand);

        var errors = rig.Dialogs.Shown.Where(s => s.Name == "ErrorDialogView")
            .Select(s => s.Parameters.GetValue<string>("UserFriendlyErrorMessage") + " " + s.Parameters.GetValue<Exception>("ErrorException")?.Message);
        Assert.Contains(errors, e => e.Contains(file));
        var data = rig.JobData.Data!;
        Assert.Equal((null, null, null), (data.SheetsPoUrl, data.SheetsBomUrl, data.SheetsAsmUrl));
    }

    /// <summary>A missing DESCTRL.IN fails the building and colour strings; the PO is written with the portal's strings.</summary>
    [Fact]
    public async Task GeneratePO_WithoutDesCtrl_ShowsTheError_KeepsThePortalStrings()
    {
        await using var rig = await SheetsRig.StartAsync(missingFile: "DESCTRL.IN");
        var po = rig.Get<PurchaseOrderViewModel>();

        await CommandRun.RunAsync(po.GenerateCommand);

        Assert.Single(rig.Dialogs.Errors);
        using var book = JobFolder.Open(po.SheetsBomUrl);
        var strings = book.Worksheet("Strings").Rows().Skip(1).ToDictionary(r => r.Cell(1).GetString(), r => (r.Cell(2).GetString(), r.Cell(3).GetString()));
        Assert.Equal(("40'", "DORVERIO"), strings["_Width"]);
        Assert.DoesNotContain("_BuildingSummary", strings.Keys);
    }

    /// <summary>
    /// A job the portal does not know, or a portal that is down: the job stops before any
    /// spreadsheet is made.
    /// </summary>
    [Theory]
    [InlineData(typeof(PurchaseOrderViewModel), false, "Unable to load job info from Portal.")]
    [InlineData(typeof(PurchaseOrderViewModel), true, "Unable to generate purchase order. PO request failed.")] // the request's empty job info passes; the strings call fails
    [InlineData(typeof(BillOfMaterialsViewModel), false, "Unable to load job info. Check dealer and job number.")]
    [InlineData(typeof(BillOfMaterialsViewModel), true, "Failed to overwrite Assembly Sheet.")]
    public async Task PortalAnsweringNothing_StopsTheJob(Type job, bool portalDown, string error)
    {
        await using var rig = await SheetsRig.StartAsync();
        var viewModel = (JobBaseViewModel)rig.Container.Resolve(job);
        if (portalDown)
            await rig.StopPortalAsync();
        else
            File.Delete(rig.Store.PathOf("jobs", JobFolder.Number + ".json"));

        await CommandRun.RunAsync(viewModel.GenerateCommand);

        Assert.Contains(error, rig.Dialogs.Errors);
        Assert.Equal(portalDown, rig.Dialogs.Shown.Any(s => s.Parameters.GetValue<Exception>("ErrorException") is HttpRequestException));
        Assert.Equal([Path.Combine(rig.Drive, "PO-Template.xlsx")], Directory.GetFiles(rig.Drive, "*.xlsx", SearchOption.AllDirectories));
    }

    public enum StoredPo { None, Deleted, Present }

    /// <summary>
    /// Overwrite needs a PO id, taken from the stored PO link ("Must use template, no PO detected."
    /// without one), and rewrites that PO in place, its tabs cleared; Generate deletes the stored PO
    /// only while it still exists and copies the template afresh.
    /// </summary>
    [Theory]
    [InlineData(StoredPo.None, false)]
    [InlineData(StoredPo.Present, false)]
    [InlineData(StoredPo.Deleted, true)]
    [InlineData(StoredPo.Present, true)]
    public async Task PoToReplace_FoundByTheStoredLink(StoredPo stored, bool generate)
    {
        await using var rig = await SheetsRig.StartAsync();
        var po = rig.Get<PurchaseOrderViewModel>();
        string? before = null;
        if (stored != StoredPo.None)
        {
            await CommandRun.RunAsync(po.GenerateCommand);
            before = new Uri(po.SheetsBomUrl).LocalPath;
            using (var book = new ClosedXML.Excel.XLWorkbook(before))
            {
                book.Worksheet("BOM").Cell("Z99").Value = "old";
                book.Save();
            }
            if (stored == StoredPo.Deleted) File.Delete(before);
        }

        await CommandRun.RunAsync(generate ? po.GenerateCommand : po.OverwriteCommand);

        Assert.Empty(rig.Dialogs.Errors);
        Assert.Single(rig.Dialogs.Confirms);
        Assert.Equal(stored == StoredPo.None, rig.Notes.Contains("Must use template, no PO detected."));
        var files = rig.SheetFiles("GoogleDriveQuotesFolderId");
        if (stored == StoredPo.None)
        {
            Assert.Empty(files);
            return;
        }
        var after = Assert.Single(files);
        Assert.Equal(after, new Uri(po.SheetsBomUrl).LocalPath);
        Assert.Equal(!generate, after == before);
        using var written = JobFolder.Open(po.SheetsBomUrl);
        Assert.Equal(("", "RF1"), (written.Worksheet("BOM").Cell("Z99").GetString(), written.Worksheet("BOM").Cell("C5").GetString()));
    }

    [Theory]
    [InlineData(100.0, "Galvalume", "Yes", "Black", "Galvalume", "")]
    [InlineData(0.0, "Polar White", "No", "N/A", "_______________________________________", "Included")]
    public void ColorChoices_FollowGuttersAndRoof(double gutterLength, string roofColor, string gutterYN, string gutterChoiceNA, string galvalumeBlank, string roofIncluded)
    {
        var dir = Directory.CreateTempSubdirectory("sheets007-job").FullName;
        JobFolder.Write(dir, "DESCTRL.IN", "DESCTRL job file", "", JobFolder.Gutters(gutterLength));
        var summary = new DesCtrlSummary(dir);
        DesCtrlReader.Read(summary);
        var strings = ReplacementStringHelper.ConvertToEntries(new() { ["_RoofColor"] = roofColor, ["_RoofTrimColor"] = "Black" });

        strings = ReplacementStringHelper.ApplyColorChoiceValues(summary, strings);

        Assert.Equal((gutterYN, gutterChoiceNA, galvalumeBlank, roofIncluded),
            (strings["_GutterYN"].Value, strings["_GutterColorChoiceNA"].Value, strings["_RoofGalvalumeBlank"].Value, strings["_RoofColorIncluded"].Value));
        Assert.Equal(("Need Color", "SOLRIFEN"), (strings["_WallColorChoice"].Value, strings["_WallColorChoice"].Source));
    }
}
