using ALTENOR.Common.Services;
using BraleRa.Wpf.Services.FileParser;
using BraleRa.Wpf.Utilities;
using CaltaNia.Models;
using CaltaNia.Resolver;
using Microsoft.Extensions.Logging.Abstractions;

namespace BraleRa.Wpf.Tests.Sheets;

/// <summary>
/// The PO, BOM and assembly (PLTBOM) spreadsheet jobs, each as its view model runs it (the view
/// models themselves touch WPF): the job files and the portal build the request, the 007 writers
/// fill the .xlsx that the SpreadsheetUtil replacement keeps, and the sheet's URL goes to the portal.
/// </summary>
public class SheetsJobTests
{
    [Fact]
    public async Task GeneratePO_CopiesTemplate_WritesRequest_SavesQuoteUrl()
    {
        var dir = JobFolder.Create();
        var root = Directory.CreateTempSubdirectory("sheets007-drive").FullName;
        await using var portal = await Portal.StartAsync();
        var template = await SpreadsheetUtil.Sheets.Create(root);
        template.CreateSpreadsheet("PO-Template", "ABC Quote", "JobInfo", "Strings", "ShipData", "BOM", "Summary");
        var api = portal.Api;
        var data = new JobDataModel { DealerCode = JobFolder.Dealer, JobNumber = JobFolder.Number, CustomerName = JobFolder.Customer };

        // GeneratePORequestMethodAsync
        var request = new GeneratePORequest { JobData = data, Shipper = ShipIniReader.Read(dir) };
        request.Punches = new BomGeneratePunches(AssembliesReader.Read(dir, false).AssembliesJob);
        request.JobInfo = await api.RunAsync(data.DealerCode, data.JobNumber);
        request.ReplacementStrings = ReplacementStringHelper.ConvertToEntries(await api.RunReplacementStringsAsync(data.DealerCode, data.JobNumber));
        var parser = new FileParserService(new FileParserResolver(), NullLogger<FileParserService>.Instance);
        var descCtrl = (await parser.ParseFileAsync<DesCtrlSummary>(Path.Combine(dir, "DESCTRL.IN"))).Data;
        request.ReplacementStrings = ReplacementStringHelper.ApplyBuildingModelValues(new BuildingModel(descCtrl), request.ReplacementStrings);
        request.ReplacementStrings = ReplacementStringHelper.ApplyDesCtrlColorValues(descCtrl, request.ReplacementStrings, new MbsColorService());
        request.ReplacementStrings = ReplacementStringHelper.ApplyColorChoiceValues(descCtrl, request.ReplacementStrings);
        request.ShippingInsulation = await api.RunInsulationAsync(data.DealerCode, data.JobNumber);
        request.Destination = request.ReplacementStrings["_ShipToStreetCityZip"].Value;
        var zipCodes = await api.RunZipCodesAsync(request.ReplacementStrings["_ShipToZip"].Value, ["78155", "77060", "77029", "98121"]);
        request.ShippingBuilding.Add("SeguinMiles", zipCodes["78155"].Distance!.Value.ToString("0.0"));
        foreach (var item in zipCodes.Where(x => x.Key is "77029" or "98121").OrderBy(x => x.Value.Distance))
        {
            request.ShippingPortPrime.Add(item.Key, item.Value.Distance!.Value.ToString("0.0"));
        }

        // CreateAsync: the template copied into the quotes folder, the four writers, the URL saved
        var sheets = await SpreadsheetUtil.Sheets.Create(root);
        await sheets.DuplicateSpreadsheet(Util.GetIdFromUrl(template.Url), "PO-12345-AcmeSteel", root, "Quotes");
        var writer = new SheetsPOWriter(sheets, request);
        writer.WriteJobInfo();
        writer.WriteReplacementStrings();
        writer.WriteShipping();
        writer.WriteBom(true, DtMethodReader.ReadIsMetric(dir));
        data.SheetsPoUrl = sheets.Url;

        // SaveQuoteUrlToPortalAsync: the dealer's tab opens from the saved link
        var title = sheets.GetSheetTitles().FirstOrDefault(t => t.StartsWith(data.DealerCode)) ?? sheets.GetSheetTitles().First();
        var link = new UriBuilder(data.SheetsPoUrl) { Query = string.Empty, Fragment = $"gid={sheets.GetSheetId(title)}" };
        await portal.Http.PutAsync<string>("jobinfo/quoteurl/" + Portal.JobLogicalId, link.Uri.AbsoluteUri);

        Assert.Equal(Path.Combine(root, "Quotes"), Path.GetDirectoryName(new Uri(sheets.Url).LocalPath));
        Assert.StartsWith("PO-12345-AcmeSteel", data.SheetsPoId);
        Assert.Equal(sheets.Url + "#gid=0", (string?)portal.Job["JobSheetQuoteUrl"]);
        using var book = JobFolder.Open(sheets.Url);
        var info = book.Worksheet("JobInfo");
        Assert.Equal(("JobNumber", "12345", "2024-01-15"), (info.Cell("A1").GetString(), info.Cell("B1").GetString(), info.Cell("B4").GetString()));
        Assert.Equal(("Accessories1", 2.0, "Walk Door 3070"), (info.Cell("A52").GetString(), info.Cell("B52").GetDouble(), info.Cell("C52").GetString()));
        var strings = book.Worksheet("Strings").Rows().Skip(1).ToDictionary(r => r.Cell(1).GetString(), r => (r.Cell(2).GetString(), r.Cell(3).GetString()));
        Assert.Equal(("40'", "DORVERIO/MBS"), strings["_Width"]);
        Assert.Equal(("Gable, 40' x 100' x 14' - 1 : 12", "MBS"), strings["_BuildingSummary"]);
        Assert.Equal(("Polar White", "MBS"), strings["_WallColor"]);
        Assert.Equal(("Black", "SOLRIFEN"), strings["_GutterColorChoice"]);
        Assert.Equal(("78701", "DORVERIO"), strings["_ShipToZip"]);
        var ship = book.Worksheet("ShipData");
        Assert.Equal(("Roof", "4in VR"), (ship.Cell("A2").GetString(), ship.Cell("B2").GetString()));
        Assert.Equal(("SeguinMiles", "Miles to 1 Main St, Austin, TX 78701"), (ship.Cell("C2").GetString(), ship.Cell("D1").GetString()));
        Assert.InRange(double.Parse(ship.Cell("D2").GetString()), 40, 60);
        Assert.Equal(["77029", "98121"], [ship.Cell("E2").GetString(), ship.Cell("E3").GetString()]);
        var bom = book.Worksheet("BOM");
        // One blank line after each category, the empty built-up one too: the hot-rolled rafter is line 2, on row 5.
        Assert.Equal((2.0, "RF1", 2.0, "Rafter", "W12X26", 520.0, 240.0), (bom.Cell("A5").GetDouble(), bom.Cell("C5").GetString(),
            bom.Cell("D5").GetDouble(), bom.Cell("E5").GetString(), bom.Cell("F5").GetString(), bom.Cell("G5").GetDouble(), bom.Cell("H5").GetDouble()));
        Assert.Equal(("D5*G5", "FabricatedHotRolled"), (bom.Cell("I5").FormulaA1, bom.Cell("K5").GetString()));
        var summary = book.Worksheet("Summary");
        Assert.Equal(("FabricatedHotRolled", "SUM(BOM!I5:I5)"), (summary.Cell("A3").GetString(), summary.Cell("C3").FormulaA1));
    }

    [Theory]
    [InlineData(true, false, "25 2540 3708 6223", 6248.0)] // imperial input: the web punches mirrored from the far end, in mm
    [InlineData(false, true, "1 100", 246.0)]              // metric input: as read, not mirrored
    public async Task GenerateBom_WritesJobDetailsAndTracker_SavesBomUrl_OverwriteDeletesOld(bool mirror, bool metric, string punches, double length)
    {
        var dir = JobFolder.Create(metric);
        var root = Directory.CreateTempSubdirectory("sheets007-drive").FullName;
        await using var portal = await Portal.StartAsync();
        var data = new JobDataModel { DealerCode = JobFolder.Dealer, JobNumber = JobFolder.Number, CustomerName = JobFolder.Customer, FolderId = Portal.FolderId.ToString() };
        ISheetsFactory factory = new SheetsFactory();

        // CreateOrOverwriteAsync / CreateAsync
        async Task<ISheetsService> GenerateAsync()
        {
            var request = new GenerateBomRequest { JobData = data, Shipper = ShipIniReader.Read(dir) };
            var jobInfo = await portal.Api.RunAsync(data.DealerCode, data.JobNumber);
            var sheets = await factory.CreateAsync(root);
            await sheets.CreateSpreadsheetAsync("BOM-12345-AcmeSteel", "Job Details", "BOM Tracker", "Summary");
            await sheets.MoveSpreadsheet("Bom", root);
            request.Punches = new BomGeneratePunches(AssembliesReader.Read(dir, false).AssembliesJob);
            var writer = new SheetsBomWriter(sheets, request.Shipper, request.Punches);
            writer.WriteJobInfo(jobInfo);
            writer.WriteBom(jobInfo, mirror, DtMethodReader.ReadIsMetric(dir));
            Assert.True(await portal.Http.PutAsync<bool>("folder/bomurl/" + data.FolderId, sheets.Url));
            data.SheetsBomUrl = sheets.Url;
            return sheets;
        }

        var first = await GenerateAsync();
        var firstFile = new Uri(first.Url).LocalPath;
        await (await factory.CreateAsync(root)).DeleteSpreadsheet(data.SheetsId, root);
        var sheets = await GenerateAsync();

        Assert.False(File.Exists(firstFile));
        Assert.Equal(sheets.Url, (string?)portal.Folder["BomUrl"]);
        Assert.Equal(Path.Combine(root, "Bom"), Path.GetDirectoryName(new Uri(sheets.Url).LocalPath));
        using var book = JobFolder.Open(sheets.Url);
        var details = book.Worksheet("Job Details");
        Assert.Equal(("SOLD JOB", "2024-01-15", "B"), (details.Cell("A1").GetString(), details.Cell("B1").GetString(), details.Cell("E3").GetString()));
        // A blank delivery line 2 takes line 3.
        Assert.Equal(("1 Main St", "Austin TX 78701", ""), (details.Cell("A7").GetString(), details.Cell("A8").GetString(), details.Cell("A9").GetString()));
        Assert.Equal((2.0, "Walk Door 3070"), (details.Cell("A58").GetDouble(), details.Cell("B58").GetString()));
        var tracker = book.Worksheet("BOM Tracker");
        Assert.Equal(("Customer: Acme Steel", "Job Number: 12345"), (tracker.Cell("D1").GetString(), tracker.Cell("I1").GetString()));
        Assert.Equal(6, tracker.SheetView.SplitRow);
        int RowAfter(string category) => tracker.Column("D").CellsUsed().First(c => !c.HasFormula && c.GetString() == category).Address.RowNumber + 1;
        var g1 = RowAfter("CZE14");
        Assert.Equal(("G1", "Purlin P1", 10.0, punches, length), (tracker.Cell(g1, "G").GetString(), tracker.Cell(g1, "H").GetString(),
            tracker.Cell(g1, "F").GetDouble(), tracker.Cell(g1, "B").GetString(), tracker.Cell(g1, "L").GetDouble()));
        Assert.Equal(2.0, tracker.Cell(g1, "D").GetDouble()); // the running piece number: the rafter is 1
        Assert.StartsWith($"L{g1}*", tracker.Cell(g1, "K").FormulaA1);
        Assert.Equal($"F{g1}*K{g1}", tracker.Cell(g1, "M").FormulaA1);
        Assert.Equal($"SUM(M{g1}:M{g1})", tracker.Cell(g1 + 1, "M").FormulaA1);
        Assert.Equal("Galvalume", tracker.Cell(RowAfter("RoofPanel"), "R").GetString());
    }

    [Fact]
    public async Task GenerateAssemblySheet_WritesOneTabPerFabFile_SavesAsmUrl()
    {
        var dir = JobFolder.Create();
        var root = Directory.CreateTempSubdirectory("sheets007-drive").FullName;
        await using var portal = await Portal.StartAsync();
        var data = new JobDataModel { DealerCode = JobFolder.Dealer, JobNumber = JobFolder.Number, CustomerName = JobFolder.Customer, FolderId = Portal.FolderId.ToString() };

        // AssemblyViewModel.CreateAsync
        var sheets = await SpreadsheetUtil.Sheets.Create(root);
        await sheets.CreateSpreadsheetAsync("PLTBOM-12345-AcmeSteel", ["ASMFAB", "CZEFAB", "INTFAB", "WINDFAB"]);
        await sheets.MoveSpreadsheet("Asm", root);
        await new SheetsAsmWriter(sheets).WriteJob(AssembliesReader.Read(dir, false).AssembliesJob);
        data.SheetsAsmUrl = sheets.Url;
        Assert.True(await portal.Http.PutAsync<bool>("folder/asmurl/" + data.FolderId, sheets.Url));

        Assert.Equal(sheets.Url, (string?)portal.Folder["AssemblyUrl"]);
        Assert.StartsWith("PLTBOM-12345-AcmeSteel", data.SheetsAsmId);
        using var book = JobFolder.Open(sheets.Url);
        Assert.Equal(["ASMFAB", "CZEFAB", "INTFAB", "WINDFAB"], book.Worksheets.Select(w => w.Name));
        var asm = book.Worksheet("ASMFAB");
        Assert.Equal(("Job Number", "12345"), (asm.Cell("A1").GetString(), asm.Cell("B1").GetString()));
        Assert.Equal(("RF1-1", "W", 2.0), (asm.Cell("B4").GetString(), asm.Cell("H4").GetString(), asm.Cell("B5").GetDouble()));
        Assert.Equal("TotalWt", asm.Cell("J6").GetString());
        // The flange: 150 x 10 x 6096 mm of steel at 7850 kg/m3, twice in the assembly.
        Assert.Equal((2.0, "F1", "FLANGE", 150.0, 10.0, 6096.0, 71.78, 143.56), (asm.Cell("A7").GetDouble(), asm.Cell("B7").GetString(), asm.Cell("E7").GetString(),
            asm.Cell("F7").GetDouble(), asm.Cell("G7").GetDouble(), asm.Cell("H7").GetDouble(), asm.Cell("I7").GetDouble(), asm.Cell("J7").GetDouble()));
        Assert.Equal(("W1", "WEB", 0.0), (asm.Cell("B8").GetString(), asm.Cell("E8").GetString(), asm.Cell("J8").GetDouble()));
        Assert.Equal("G1", book.Worksheet("CZEFAB").Cell("B4").GetString());
        Assert.True(book.Worksheet("WINDFAB").Cell("A4").IsEmpty());
    }
}
