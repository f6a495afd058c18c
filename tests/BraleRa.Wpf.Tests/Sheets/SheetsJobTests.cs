/*
 * Runs each of the three spreadsheet jobs end to end on a fresh SheetsRig and reads back the
 * workbook it leaves on disk. Each test starts the rig (job files, PO template, portal
 * replacement, opened job), resolves the view model and runs a command through CommandRun, which
 * returns only once the async void handler has finished. The asserts then open the sheet behind
 * the view model's URL with ClosedXML and check its cells, the dialogs TestDialogs recorded, the
 * toasts and the URL stored on the portal's job or folder. Each rig is disposed at the end of its
 * test, which restores the spreadsheet folder variable.
 */
namespace BraleRa.Wpf.Tests.Sheets;

/// <summary>
/// The PO, BOM and assembly (PLTBOM) spreadsheet jobs, each run through its view model's Generate
/// or Overwrite command on the opened job: the job files and the portal build the request, the
/// writers fill the .xlsx that the SpreadsheetUtil replacement keeps, and the sheet's URL goes to
/// the job data and the portal.
/// </summary>
public class SheetsJobTests
{
    [Fact]
    public async Task GeneratePO_CopiesTemplateIntoQuotes_WritesTabs_SavesQuoteUrl()
    {
        await using var rig = await SheetsRig.StartAsync();
        var po = rig.Get<PurchaseOrderViewModel>();

        await CommandRun.RunAsync(po.GenerateCommand);

        // A clean run shows no dialog of any kind, not even a confirmation.
        Assert.Empty(rig.Dialogs.Names());
        Assert.Contains("PO Sheet created.", rig.Notes);
        var url = po.SheetsBomUrl;
        // The quotes folder holds exactly the file the URL names, so the template copy was written
        // there and nowhere else.
        Assert.Equal([new Uri(url).LocalPath], rig.SheetFiles("GoogleDriveQuotesFolderId"));
        Assert.StartsWith("PO-ABC12345-AcmeSteel", po.SheetsId);
        // The quote URL stored on the portal's job carries a "#gid=0" suffix, while the BOM and
        // assembly URLs below are stored exactly as the view model holds them.
        Assert.Equal(url + "#gid=0", (string?)rig.Job["JobSheetQuoteUrl"]);
        using var book = JobFolder.Open(url);
        var info = book.Worksheet("JobInfo");
        Assert.Equal(("JobNumber", "ABC12345", "2024-01-15"), (info.Cell("A1").GetString(), info.Cell("B1").GetString(), info.Cell("B4").GetString()));
        // Accessories start at row 52 with a numbered label, then the quantity and name from the
        // portal's Info.Accessories.
        Assert.Equal(("Accessories1", 2.0, "Walk Door 3070"), (info.Cell("A52").GetString(), info.Cell("B52").GetDouble(), info.Cell("C52").GetString()));
        var strings = book.Worksheet("Strings").Rows().Skip(1).ToDictionary(r => r.Cell(1).GetString(), r => (r.Cell(2).GetString(), r.Cell(3).GetString()));
        // Beside the value is its source; here it reads DORVERIO/MBS, where the error test without
        // DESCTRL.IN sees DORVERIO alone.
        Assert.Equal(("40'", "DORVERIO/MBS"), strings["_Width"]);
        // Traced from section 9 of DESCTRL.IN: width 40.0, length 100.0, eave height 14.0 and
        // slope 1.0 give "40' x 100' x 14' - 1 : 12".
        Assert.Equal(("Gable, 40' x 100' x 14' - 1 : 12", "MBS"), strings["_BuildingSummary"]);
        Assert.Equal(("Polar White", "MBS"), strings["_WallColor"]);
        Assert.Equal(("Black", "SOLRIFEN"), strings["_GutterColorChoice"]);
        Assert.Equal(("78701", "DORVERIO"), strings["_ShipToZip"]);
        var ship = book.Worksheet("ShipData");
        Assert.Equal(("Roof", "4in VR"), (ship.Cell("A2").GetString(), ship.Cell("B2").GetString()));
        Assert.Equal(("SeguinMiles", "HoustonMiles", "Miles to 1 Main St, Austin, TX 78701"), (ship.Cell("C2").GetString(), ship.Cell("C3").GetString(), ship.Cell("D1").GetString()));
        Assert.InRange(double.Parse(ship.Cell("D2").GetString()), 40, 60);
        // The prime ports nearest first, the secondary ones beside them.
        Assert.Equal(("HOUSTON (USHOU) - Texas (TX)", 10), (ship.Cell("E2").GetString(), ship.Column("E").CellsUsed().Count() - 1));
        Assert.Equal(15, ship.Column("G").CellsUsed().Count() - 1);
        var bom = book.Worksheet("BOM");
        // One blank line after each category, the empty built-up one too: the hot-rolled rafter is line 2, on row 5.
        Assert.Equal((2.0, "RF1", 2.0, "Rafter", "W12X26", 520.0, 240.0), (bom.Cell("A5").GetDouble(), bom.Cell("C5").GetString(),
            bom.Cell("D5").GetDouble(), bom.Cell("E5").GetString(), bom.Cell("F5").GetString(), bom.Cell("G5").GetDouble(), bom.Cell("H5").GetDouble()));
        Assert.Equal(("D5*G5", "FabricatedHotRolled"), (bom.Cell("I5").FormulaA1, bom.Cell("K5").GetString()));
        var summary = book.Worksheet("Summary");
        Assert.Equal(("FabricatedHotRolled", "SUM(BOM!I5:I5)"), (summary.Cell("A3").GetString(), summary.Cell("C3").FormulaA1));
    }

    /// <summary>
    /// Traced for purlin G1 with holes at 1 and 100 in on 246 in: imperial input gives 25 and 2540
    /// mm on a 6248 mm length, and mirroring adds 6248−2540=3708 and 6248−25=6223.
    /// </summary>
    [Theory]
    [InlineData(true, false, "25 2540 3708 6223", 6248.0)] // imperial input: the web punches mirrored from the far end, in mm
    [InlineData(false, true, "1 100", 246.0)]              // metric input: as read, not mirrored
    public async Task GenerateBom_WritesJobDetailsAndTracker_SavesBomUrl_OverwriteReplacesIt(bool mirror, bool metric, string punches, double length)
    {
        // The metric flag changes only the units line written to DT_METHD.SIZ.
        await using var rig = await SheetsRig.StartAsync(metric);
        var bom = rig.Get<BillOfMaterialsViewModel>();
        bom.MirrorPunches = mirror;

        await CommandRun.RunAsync(bom.GenerateCommand);
        var first = new Uri(bom.SheetsBomUrl).LocalPath;
        await CommandRun.RunAsync(bom.OverwriteCommand);

        // The one confirmation is answered by TestDialogs with its default "Yes" press.
        Assert.Equal(["ConfirmationDialogView"], rig.Dialogs.Names());
        var url = bom.SheetsBomUrl;
        // Overwrite leaves a new file under a new path, and the folder check below shows the first
        // one is gone.
        Assert.NotEqual(first, new Uri(url).LocalPath);
        Assert.Equal([new Uri(url).LocalPath], rig.SheetFiles("GoogleDriveBomFolderId"));
        Assert.Equal(url, (string?)rig.Folder["BomUrl"]);
        Assert.StartsWith("BOM-ABC12345-AcmeSteel", bom.SheetsId);
        using var book = JobFolder.Open(url);
        var details = book.Worksheet("Job Details");
        Assert.Equal(("SOLD JOB", "2024-01-15", "B"), (details.Cell("A1").GetString(), details.Cell("B1").GetString(), details.Cell("E3").GetString()));
        // A blank delivery line 2 takes line 3.
        Assert.Equal(("1 Main St", "Austin TX 78701", ""), (details.Cell("A7").GetString(), details.Cell("A8").GetString(), details.Cell("A9").GetString()));
        Assert.Equal((2.0, "Walk Door 3070"), (details.Cell("A58").GetDouble(), details.Cell("B58").GetString()));
        var tracker = book.Worksheet("BOM Tracker");
        Assert.Equal(("Customer: Acme Steel", "Job Number: ABC12345"), (tracker.Cell("D1").GetString(), tracker.Cell("I1").GetString()));
        Assert.Equal(6, tracker.SheetView.SplitRow);
        // Finds the category's label row in column D, skipping formula cells, and returns the row
        // below, where that category's first piece is written.
        int RowAfter(string category) => tracker.Column("D").CellsUsed().First(c => !c.HasFormula && c.GetString() == category).Address.RowNumber + 1;
        var g1 = RowAfter("CZE14");
        Assert.Equal(("G1", "Purlin P1", 10.0, punches, length), (tracker.Cell(g1, "G").GetString(), tracker.Cell(g1, "H").GetString(),
            tracker.Cell(g1, "F").GetDouble(), tracker.Cell(g1, "B").GetString(), tracker.Cell(g1, "L").GetDouble()));
        Assert.Equal(2.0, tracker.Cell(g1, "D").GetDouble()); // the running piece number: the rafter is 1
        Assert.StartsWith($"L{g1}*", tracker.Cell(g1, "K").FormulaA1);
        Assert.Equal($"F{g1}*K{g1}", tracker.Cell(g1, "M").FormulaA1);
        // The row after the category's only piece totals column M over that one row.
        Assert.Equal($"SUM(M{g1}:M{g1})", tracker.Cell(g1 + 1, "M").FormulaA1);
        Assert.Equal("Galvalume", tracker.Cell(RowAfter("RoofPanel"), "R").GetString());
    }

    [Fact]
    public async Task GenerateAssemblySheet_WritesOneTabPerFabFile_SavesAsmUrl()
    {
        await using var rig = await SheetsRig.StartAsync();
        var assembly = rig.Get<AssemblyViewModel>();

        await CommandRun.RunAsync(assembly.GenerateCommand);

        Assert.Empty(rig.Dialogs.Names());
        var url = assembly.SheetsBomUrl!;
        Assert.Equal([new Uri(url).LocalPath], rig.SheetFiles("GoogleDriveAsmFolderId"));
        Assert.Equal(url, (string?)rig.Folder["AssemblyUrl"]);
        Assert.StartsWith("PLTBOM-ABC12345-AcmeSteel", assembly.SheetsId);
        using var book = JobFolder.Open(url);
        // One tab per *_FAB.INI file, in this order, even for INT_FAB.INI and WIND_FAB.INI, which
        // hold only the [JOB] section.
        Assert.Equal(["ASMFAB", "CZEFAB", "INTFAB", "WINDFAB"], book.Worksheets.Select(w => w.Name));
        var asm = book.Worksheet("ASMFAB");
        // The job number here is the [JOB] Id of the fab file, 12345, not the dealer job number
        // ABC12345.
        Assert.Equal(("Job Number", "12345"), (asm.Cell("A1").GetString(), asm.Cell("B1").GetString()));
        Assert.Equal(("RF1-1", "W", 2.0), (asm.Cell("B4").GetString(), asm.Cell("H4").GetString(), asm.Cell("B5").GetDouble()));
        Assert.Equal("TotalWt", asm.Cell("J6").GetString());
        // The flange: 150 x 10 x 6096 mm of steel at 7850 kg/m3, twice in the assembly.
        Assert.Equal((2.0, "F1", "FLANGE", 150.0, 10.0, 6096.0, 71.78, 143.56), (asm.Cell("A7").GetDouble(), asm.Cell("B7").GetString(), asm.Cell("E7").GetString(),
            asm.Cell("F7").GetDouble(), asm.Cell("G7").GetDouble(), asm.Cell("H7").GetDouble(), asm.Cell("I7").GetDouble(), asm.Cell("J7").GetDouble()));
        Assert.Equal(("W1", "WEB", 0.0), (asm.Cell("B8").GetString(), asm.Cell("E8").GetString(), asm.Cell("J8").GetDouble()));
        Assert.Equal("G1", book.Worksheet("CZEFAB").Cell("B4").GetString());
        // WIND_FAB.INI has no pieces, so its tab has nothing on the first piece row.
        Assert.True(book.Worksheet("WINDFAB").Cell("A4").IsEmpty());
    }
}
