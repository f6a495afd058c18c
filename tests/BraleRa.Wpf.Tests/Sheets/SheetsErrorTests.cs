using BraleRa.Wpf.Services.FileParser;
using BraleRa.Wpf.Utilities;
using CaltaNia.Models;
using CaltaNia.Resolver;
using CaltaNia.Services;
using Microsoft.Extensions.Logging.Abstractions;

namespace BraleRa.Wpf.Tests.Sheets;

/// <summary>
/// What the spreadsheet jobs check before and around writing: the job files they read, a portal
/// that answers nothing, a PO to overwrite, and the colour-choice rules of the PO strings.
/// </summary>
public class SheetsErrorTests
{
    /// <summary>
    /// The pieces come from ship.ini (this version reads no BOM.OUT), the punches and assemblies
    /// from the *_FAB.INI files, the units from DT_METHD.SIZ: a missing one stops the job with a
    /// message naming it. A missing DESCTRL.IN is a failed parse, and the PO keeps the portal's
    /// strings.
    /// </summary>
    [Theory]
    [InlineData("ship.ini")]
    [InlineData("ASM_FAB.INI")]
    [InlineData("DT_METHD.SIZ")]
    [InlineData("DESCTRL.IN")]
    public async Task MissingJobFile_FailsNamingIt(string file)
    {
        var dir = JobFolder.Create();
        File.Delete(Path.Combine(dir, file));
        var parser = new FileParserService(new FileParserResolver(), NullLogger<FileParserService>.Instance);

        var parsed = await parser.ParseFileAsync<DesCtrlSummary>(Path.Combine(dir, "DESCTRL.IN"));
        var error = Record.Exception(() =>
        {
            ShipIniReader.Read(dir);
            AssembliesReader.Read(dir, false);
            DtMethodReader.ReadIsMetric(dir);
        });

        Assert.Contains(file, file == "DESCTRL.IN" ? parsed.ErrorMessage : error?.Message);
        Assert.Equal(file == "DESCTRL.IN", parsed.Data is null);
    }

    [Theory]
    [InlineData("info")]
    [InlineData("strings")]
    [InlineData("insulation")]
    [InlineData("zip")]
    [InlineData("bomurl")]
    [InlineData("down")]
    public async Task PortalAnsweringNothing_GivesNothing(string call)
    {
        var portal = await Portal.StartAsync();
        var api = portal.Api;
        if (call == "down")
        {
            await portal.DisposeAsync();
            await Assert.ThrowsAsync<HttpRequestException>(() => api.RunAsync(JobFolder.Dealer, JobFolder.Number));
            return;
        }

        await using (portal)
        {
            switch (call)
            {
                case "info": Assert.Null(await api.RunAsync(JobFolder.Dealer, "99999")); break;
                case "strings": Assert.Empty(ReplacementStringHelper.ConvertToEntries(await api.RunReplacementStringsAsync(JobFolder.Dealer, "99999"))); break;
                case "insulation": Assert.Null(await api.RunInsulationAsync("XYZ", JobFolder.Number)); break;
                // A destination the portal cannot place gives no distances (Generate PO then fails).
                case "zip": Assert.All((await api.RunZipCodesAsync("00000", ["78155", "77060"])).Values, d => Assert.Null(d.Distance)); break;
                case "bomurl": Assert.False(await portal.Http.PutAsync<bool>("folder/bomurl/" + Guid.NewGuid(), "file:///x.xlsx")); break;
            }
        }
    }

    public enum StoredPo { None, Deleted, Present }

    /// <summary>
    /// Overwrite needs a PO id, taken from the stored PO link ("Must use template, no PO detected."
    /// without one); Generate deletes the stored PO only while it still exists.
    /// </summary>
    [Theory]
    [InlineData(StoredPo.None)]
    [InlineData(StoredPo.Deleted)]
    [InlineData(StoredPo.Present)]
    public async Task PoToOverwrite_FoundByTheStoredLink(StoredPo stored)
    {
        var root = Directory.CreateTempSubdirectory("sheets007-drive").FullName;
        var sheets = await SpreadsheetUtil.Sheets.Create(root);
        await sheets.CreateSpreadsheetAsync("PO-12345-AcmeSteel", "ABC Quote", "JobInfo");
        await sheets.MoveSpreadsheet("Quotes", root);
        var data = new JobDataModel { SheetsPoUrl = stored == StoredPo.None ? null : sheets.Url };
        if (stored == StoredPo.Deleted) File.Delete(new Uri(sheets.Url).LocalPath);

        var po = await SpreadsheetUtil.Sheets.Create(root);

        Assert.Equal(stored == StoredPo.None, string.IsNullOrEmpty(data.SheetsPoId));
        Assert.Equal(stored == StoredPo.Present, await po.IsSpreadsheetExist(data.SheetsPoId, root));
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
