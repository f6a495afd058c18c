/*
 * Builds job folders and runs the BOM, PO and assembly writers into workbooks created by Sheets
 * under one temp folder. It then reopens the .xlsx files with ClosedXML to check cells and
 * formulas. Each test first reads BOM.OUT or the fab INI files, creates the spreadsheet with the
 * tabs the writer fills, and then calls the writer methods in the order the program does. The PO
 * test also takes job info, strings, insulation and zip distances from the portal fixture, so the
 * class belongs to the portal collection.
 */
using System.Globalization;
using CaltaNia.Ini;
using CaltaNia.Models.Bom;
using CaltaNia.Services.Bom;
using ClosedXML.Excel;
using Newtonsoft.Json;
using SpreadsheetUtil;

namespace BraleRa.Tests;

/// <summary>The spreadsheets of Generate BOM, Generate PO and Generate Assembly, read back from the .xlsx files.</summary>
[Collection("portal")]
public class WriterTests
{
    /// <summary>
    /// One folder for this test run, shared by every test in the class.
    /// </summary>
    static readonly string SheetsFolder = Path.Combine(Path.GetTempPath(), "braleratests-sheets-" + Guid.NewGuid().ToString("N")[..8]);

    /// <summary>
    /// LocalPath turns the sheet's file URI into the path ClosedXML opens.
    /// </summary>
    static XLWorkbook Open(Sheets sheets) => new(new Uri(sheets.Url).LocalPath);

    [Fact]
    public async Task Generate_BOM_writes_job_details_and_the_BOM_tracker()
    {
        var dir = JobFiles.NewFolder();
        JobFiles.WriteBom(dir);
        var summary = new BomSummary(dir);
        BomReader.Read(summary);
        // Only the sold date and one accessory are set; the checks on B1 and row 58 look for
        // exactly these values.
        var jobInfo = new JobInfo { SoldDate = "2024-01-10", Accessories = [new Accessory { Quantity = 2, Name = "Walk Door 3070" }] };

        var sheets = await Sheets.Create(SheetsFolder);
        // The tab names given here are the ones the assertions later open by name.
        sheets.CreateSpreadsheet("BOM-ABC12345-Shop", "Job Details", "BOM Tracker", "Summary");
        var writer = new SheetsBomWriter(sheets, summary);
        writer.WriteJobInfo(jobInfo);
        writer.WriteBom(jobInfo, true);

        using var book = Open(sheets);
        var details = book.Worksheet("Job Details");
        Assert.Equal("2024-01-10", details.Cell("B1").GetString());
        Assert.Equal(2, details.Cell("A58").GetDouble());
        Assert.Equal("Walk Door 3070", details.Cell("B58").GetString());

        var bom = book.Worksheet("BOM Tracker");
        Assert.Equal("Rigid Frames & Endwall Frames", bom.Cell("D7").GetString());
        Assert.Equal(["2", "RF1", "Rafter", "W12x26"], new[] { "F8", "G8", "H8", "I8" }.Select(a => bom.Cell(a).GetString()));
        // 20 ft 6 in is 246 in, and 246 × 25.4 = 6248.4, which appears as 6248.
        Assert.Equal(6248, bom.Cell("L8").GetDouble());       // 20'6" in mm
        Assert.Equal("C1", bom.Cell("G9").GetString());
        // The group subtotal sums column M over the group's two item rows, 8 and 9, and sits
        // directly below the last one.
        Assert.Equal("SUM(M8:M9)", bom.Cell("M10").FormulaA1);
        Assert.Equal("Roof & Wall Sheeting", bom.Cell("D12").GetString());
        Assert.Equal("Galvalume", bom.Cell("R13").GetString());
    }

    [Fact]
    public async Task Generate_BOM_writes_the_weight_formula_with_a_decimal_point_in_a_comma_culture()
    {
        var dir = JobFiles.NewFolder();
        JobFiles.WriteBom(dir);
        var summary = new BomSummary(dir);
        BomReader.Read(summary);
        var sheets = await Sheets.Create(SheetsFolder);
        sheets.CreateSpreadsheet("BOM-ABC12345-Shop", "Job Details", "BOM Tracker", "Summary");

        var culture = CultureInfo.CurrentCulture;
        // de-DE uses a comma as its decimal separator, so a culture-dependent number in the
        // formula would come out with a comma; the original culture is restored in finally so
        // later tests are unaffected.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try { new SheetsBomWriter(sheets, summary).WriteBom(new JobInfo(), true); }
        finally { CultureInfo.CurrentCulture = culture; }

        using var book = Open(sheets);
        // The pattern allows only digits, a point, E, plus and minus after L8*, so any comma fails
        // the match.
        Assert.Matches(@"^L8\*[0-9.E+-]+$", book.Worksheet("BOM Tracker").Cell("K8").FormulaA1);
    }

    [Fact]
    public async Task Generate_PO_fills_the_copied_template_from_BOM_OUT_and_the_portal()
    {
        var dir = JobFiles.NewFolder();
        JobFiles.WriteBom(dir);
        var config = JsonConvert.DeserializeObject<Config>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "config-bom-summary.json")));
        var request = new GeneratePORequest { Config = config, Summary = new BomSummary(dir), DealerCode = "ABC", JobNumber = "ABC12345", ProjectName = "Shop" };

        // What GeneratePO does before it writes: BOM.OUT with the summary filters, then the portal.
        BomReader.Read(request.Summary, request.FilteredSummary, request.Config);
        // These calls go to the fixture's server, which knows ABC12345; the indexing on the
        // strings below needs these results to be non-null.
        request.JobInfo = await PortalApi.RunAsync(request.DealerCode, request.JobNumber);
        request.ReplacementStrings = await PortalApi.RunReplacementStringsAsync(request.DealerCode, request.JobNumber);
        request.ShippingInsulation = await PortalApi.RunInsulationAsync(request.DealerCode, request.JobNumber);
        request.Destination = request.ReplacementStrings["_ShipToStreetCityZip"];
        // Distances are requested from the ship-to zip to two zips, but only the first one is
        // written, formatted with one decimal place.
        var zips = await PortalApi.RunZipCodesAsync(request.ReplacementStrings["_ShipToZip"], ["78155", "77060"]);
        request.ShippingBuilding.Add("SeguinMiles", zips["78155"].Distance.Value.ToString("0.0"));

        var sheets = await Sheets.Create(SheetsFolder);
        sheets.CreateSpreadsheet("PO-Template", "ABC Quote", "JobInfo", "Strings", "ShipData", "BOM", "Summary");
        // The writer fills the copy rather than the template; after this call Sheets.Id names the
        // copy, as the StartsWith check confirms.
        await sheets.DuplicateSpreadsheet(sheets.Id, "PO-ABC12345-Shop", string.Empty, "Quotes");
        var writer = new BraleRa.Wpf.SheetsPOWriter(sheets, request);
        writer.WriteJobInfo();
        writer.WriteReplacementStrings();
        writer.WriteShipping();
        writer.WriteBom(true);

        Assert.StartsWith("PO-ABC12345-Shop", sheets.Id);
        // In the copy, the dealer's quote tab keeps sheet id 0.
        Assert.Equal(0, sheets.GetSheetId(sheets.GetSheetTitles().First(t => t.StartsWith("ABC"))));
        using var book = Open(sheets);
        Assert.Equal("ABC12345", book.Worksheet("JobInfo").Cell("B1").GetString());
        Assert.Equal("Acme Storage", book.Worksheet("JobInfo").Cell("B2").GetString());
        Assert.Equal("Walk Door 3070", book.Worksheet("JobInfo").Cell("C52").GetString());
        Assert.Equal("_ShipToZip", book.Worksheet("Strings").Cell("A1").GetString());
        var ship = book.Worksheet("ShipData");
        Assert.Equal("Miles to 100 Main St, Austin, TX 78701", ship.Cell("D1").GetString());
        Assert.Equal("SeguinMiles", ship.Cell("C2").GetString());
        var bom = book.Worksheet("BOM");
        Assert.Equal("RF1", bom.Cell("C4").GetString());
        Assert.Equal("Galvalume", bom.Cell("J7").GetString());
        var summary = book.Worksheet("Summary");
        Assert.Equal("Rigid Frames & Endwall Frames", summary.Cell("A2").GetString());
        Assert.Equal("Primary Framing", summary.Cell("E2").GetString());
        Assert.Equal(2298, summary.Cell("G2").GetDouble());
        Assert.Equal(6, summary.Cell("H2").GetDouble());
        Assert.Equal("Sheeting", summary.Cell("E4").GetString());
        Assert.Equal(1032, summary.Cell("G4").GetDouble());
    }

    [Fact]
    public async Task Generate_assembly_writes_the_four_fab_files_to_their_tabs()
    {
        var dir = JobFiles.NewFolder();
        JobFiles.WriteBom(dir);
        JobFiles.WriteFabInis(dir);
        var summary = new BomSummary(dir);

        var sheets = await Sheets.Create(SheetsFolder);
        sheets.CreateSpreadsheet("PLTBOM-ABC12345-Shop", "ASMFAB", "CZEFAB", "INTFAB", "WINDFAB");
        // IniReader.Read builds the job from the fab files, and WriteJob puts each file's data on
        // the tab of the same name.
        await new IniWriterSheets(sheets, summary).WriteJob(IniReader.Read(summary));

        using var book = Open(sheets);
        var asm = book.Worksheet("ASMFAB");
        Assert.Contains(asm.CellsUsed(), c => c.GetString() == "RF1-1");
        Assert.Contains(book.Worksheet("CZEFAB").CellsUsed(), c => c.GetString() == "G1");
    }

    [Fact]
    public void A_job_folder_without_a_fab_file_gives_no_job_to_write()
    {
        var dir = JobFiles.NewFolder();
        JobFiles.WriteBom(dir);
        JobFiles.WriteFabInis(dir);
        // Once one of the four fab INI files is removed, Read returns null instead of a partial
        // job.
        File.Delete(Path.Combine(dir, "WIND_FAB.INI"));

        Assert.Null(IniReader.Read(new BomSummary(dir)));
    }
}
