/*
 * Builds a throwaway job folder of four fab INI files and checks that AssembliesReader and
 * IniReader turn it into members, components, plates and web punches, and that the text and
 * spreadsheet writers print them. FabFolder supplies the shared data, and each test changes only
 * INT_FAB.INI or deletes a file. Both readers are expected to agree on plate ids, plate numbers,
 * revised weights and punches. They differ when a fab file is missing: one returns null and the
 * other throws.
 */
using CaltaNia.Ini;
using CaltaNia.Models.Bom;
using CaltaNia.Services.Assemblies;
using ClosedXML.Excel;
using SpreadsheetUtil;

namespace CaltaNia.Tests;

public class AssembliesTests
{
    /// <summary>
    /// Every fab file starts with this [JOB] section, so each read sees the same job id and path.
    /// </summary>
    private const string Job = "[JOB]\nId=J1\nPath=C:\\Jobs\\J1\n";

    // Base plate 5.91 x 0.47 x 9.25 in -> 150 x 12 x 235 mm: standard PL200BP150T12.
    private const string BasePlate = "Quan=1\nType=EP\n#HoleLoc1=2\nWidth=5.91\nThick=0.47\nLength=9.25\nWeight=10\n";

    /// <summary>
    /// Returns the path of a new folder holding ASM_FAB, CZE_FAB, INT_FAB and WIND_FAB. The intFab
    /// text is appended after INT_FAB.INI's job section, so by default that file lists no pieces.
    /// The same base plate text appears in ASM_FAB and WIND_FAB, which lets plate numbers be
    /// compared across files.
    /// </summary>
    private static string FabFolder(string intFab = "") => JobFolder.Create(
        ("ASM_FAB.INI", Job + "[PIECE:RF-1]\nShape=W\nDetail=R\nQuan=2\n"
            + "[RF-1:P1]\nMark=RF-1\n" + BasePlate
            + "[RF-1:P2]\nMark=RF-1\nQuan=4\nType=OF\nWidth=7.87\nThick=0.375\nLength=240\nWeight=50\n"
            + "CoordX1=0\nCoordY1=0\nCoordX2=10\nCoordY2=0\nCoordX3=10\nCoordY3=1\n"),
        ("CZE_FAB.INI", Job + "[PIECE:P-1]\nShape=Z\nQuan=10\n"
            + "[P-1:W1]\nMark=P-1\nQuan=1\nType=WB\nWidth=8\nThick=0.078\nLength=300\nWeight=80\n"
            + "HoleType1=WB\nHoleLoc1_1=2.5\nHoleLoc1_2=297.5\nHoleType2=FL\nHoleLoc2_1=10\n"),
        ("INT_FAB.INI", Job + intFab),
        ("WIND_FAB.INI", Job + "[PIECE:BR-1]\nShape=R\nQuan=1\n[BR-1:P1]\nMark=BR-1\n" + BasePlate));

    [Fact]
    public void AssembliesReader_BuildsPartsPlatesPunchesAndText()
    {
        // The two E-1 sections are identical, so they are expected to merge into one piece with
        // quantity 2 rather than be reported as a duplicate.
        var folder = FabFolder("[PIECE:E-1]\nShape=C\nQuan=1\n[PIECE:E-1]\nShape=C\nQuan=1\n");

        var parsed = AssembliesReader.Read(folder, harmonizePlates: true);
        var job = parsed.AssembliesJob;

        Assert.Equal("J1", job.Id);
        var rafter = job.ASM_FAB["RF-1"];
        Assert.Equal(("BUILT-UP MEMBER", "RAFTER", 2), (rafter.FabricationType, rafter.MemberType, rafter.Quantity));
        var plate = rafter.Components["P1"];
        Assert.Equal(("BASE PLATE", "PL200BP150T12", "BP200", "PL2000"), (plate.Description, plate.PlateId, plate.StandardItem, plate.PlateNo));
        // The expected 3.32 kg matches 150 × 12 × 235 mm of steel at 7850 kg/m³, not the Weight=10
        // entry. The 0.08 matches the full surface, 2 × (150·235 + 150·12 + 235·12) mm² ≈ 0.0797
        // m².
        Assert.Equal((150.0, 12.0, 235.0, 235.0, 3.32, 0.08), (plate.Width, plate.Thickness, plate.Length, plate.RevisedLength, plate.RevisedWeightKg, plate.PlateSurfaceArea));
        Assert.Equal("PL2000", job.WIND_FAB["BR-1"].Components["P1"].PlateNo); // same plate in two files
        var flange = rafter.Components["P2"];
        // The flange's 7.87 × 0.375 × 240 in rounds to 200 × 10 × 6096 mm, the numbers in its id.
        // At 7850 kg/m³, 200 × 10 × 6096 mm³ gives 95.71 kg.
        Assert.Equal(("FLANGE", "PL200FL6096T10", "PL3000", 95.71), (flange.Description, flange.PlateId, flange.PlateNo, flange.RevisedWeightKg));
        // Coordinates come out in millimetres, so 10 in becomes 254.0 and 1 in becomes 25.4. A
        // fourth point equal to the first is expected after the three given, closing the outline.
        Assert.Equal([(0.0, 0.0), (254.0, 0.0), (254.0, 25.4), (0.0, 0.0)], flange.Coords.Select(c => (c.X, Math.Round(c.Y, 6))));
        // Web components of the Z piece get no plate number.
        Assert.Null(job.CZE_FAB["P-1"].Components["W1"].PlateNo);
        Assert.Equal(2, job.INT_FAB["E-1"].Quantity); // a repeated identical section sums its Quan
        Assert.Empty(parsed.DuplicateFileSections);
        // Only holes of type WB count as web punches, so 2.5 and 297.5 come from HoleType1 and the
        // FL hole at 10 is left out. RF-1 has no WB holes, so its list is empty.
        Assert.Equal([2.5, 297.5], new BomGeneratePunches(job).Web("P-1"));
        Assert.Empty(new BomGeneratePunches(job).Web("RF-1"));

        // WriteJob is given the parsed job and the folder, and returns the path of the text file
        // it wrote.
        var text = File.ReadAllLines(new AssembliesTextWriter().WriteJob(job, folder));
        Assert.Contains("Assembly: RF-1", text);
        // Component rows are fixed-width: quantity, member mark, component id and plate id sit in
        // padded columns, with the description later on the line.
        Assert.Contains(text, l => l.StartsWith("1     RF-1         P1     PL200BP150T12") && l.Contains("BASE PLATE"));
    }

    [Fact]
    public void AssembliesReader_ReportsDifferingDuplicateSections()
    {
        // The second E-1 copy differs only in Shape, which makes the pair a reported duplicate.
        var folder = FabFolder("[PIECE:E-1]\nShape=C\nQuan=1\n[PIECE:E-1]\nShape=Z\nQuan=1\n");

        var parsed = AssembliesReader.Read(folder);

        // Duplicates are keyed by file name and list the full section name, including the PIECE:
        // prefix.
        Assert.Equal(["PIECE:E-1"], parsed.DuplicateFileSections["INT_FAB.INI"]);
        Assert.Equal(1, parsed.AssembliesJob.INT_FAB["E-1"].Quantity); // differing copies are not summed
    }

    [Fact]
    public void AssembliesReader_SumsEveryCopyOfARepeatedIdenticalSection()
    {
        var copy = "[PIECE:E-1]\nShape=C\nQuan=1\n";
        // Three copies must give 3, so every copy adds its quantity, not just a second one.
        var parsed = AssembliesReader.Read(FabFolder(copy + copy + copy));

        Assert.Equal(3, parsed.AssembliesJob.INT_FAB["E-1"].Quantity);
        Assert.Empty(parsed.DuplicateFileSections);
    }

    [Fact]
    public void Punches_WebPunchesOfTwoComponentsOfOneMemberAreJoined()
    {
        // Web component text shared by both components; each adds its own single WB hole location.
        const string web = "Quan=1\nType=WB\nWidth=8\nThick=0.078\nLength=300\nWeight=40\nHoleType1=WB\n";
        var folder = JobFolder.Create(("ASM_FAB.INI", Job), ("INT_FAB.INI", Job), ("WIND_FAB.INI", Job),
            ("CZE_FAB.INI", Job + "[PIECE:P-1]\nShape=Z\nQuan=10\n"
                + "[P-1:W1]\nMark=P-1\n" + web + "HoleLoc1_1=2.5\n"
                + "[P-1:W2]\nMark=P-1\n" + web + "HoleLoc1_1=297.5\n"));

        // Both readers must join the punches of W1 and W2 under their member P-1 into one list.
        Assert.Equal([2.5, 297.5], new BomGeneratePunches(AssembliesReader.Read(folder).AssembliesJob).Web("P-1"));
        // IniReader reads through a BomSummary over the same folder; the ! asserts a non-null
        // result for a complete folder.
        Assert.Equal([2.5, 297.5], new BomPunches(IniReader.Read(new BomSummary(folder))!).Web("P-1"));
    }

    [Fact]
    public async Task IniReader_WritesTextAndSheets()
    {
        var folder = FabFolder();
        var summary = new BomSummary(folder);

        var job = IniReader.Read(summary)!;

        var plate = job.ASM_FAB["RF-1"].Components["P1"];
        Assert.Equal(("BASE PLATE", "PL200BP150T12", "BP200", "PL2000", 3.32), (plate.Description, plate.PlateId, plate.StandardItem, plate.PlateNo, plate.RevisedWeightKg));
        Assert.Equal(95.71, job.ASM_FAB["RF-1"].Components["P2"].RevisedWeightKg);
        Assert.Equal([2.5, 297.5], new BomPunches(job).Web("P-1"));
        Assert.Contains("Assembly: BR-1", File.ReadAllLines(new IniWriterText(summary).WriteJob(job)));

        // Sheets writes into this subfolder, and the single .xlsx found there afterwards is the
        // workbook opened below.
        var sheets = await Sheets.Create(Path.Combine(folder, "sheets"));
        sheets.CreateSpreadsheet("PLTBOM", "ASMFAB", "CZEFAB", "INTFAB", "WINDFAB");
        await new IniWriterSheets(sheets, summary).WriteJob(job);

        using var book = new XLWorkbook(Directory.GetFiles(Path.Combine(folder, "sheets"), "*.xlsx").Single());
        var asm = book.Worksheet("ASMFAB");
        Assert.Equal(("Job Number", "J1"), (asm.Cell("A1").GetString(), asm.Cell("B1").GetString()));
        Assert.Equal(("Assembly", "RF-1", "RAFTER"), (asm.Cell("A4").GetString(), asm.Cell("B4").GetString(), asm.Cell("D4").GetString()));
        Assert.Equal(2, asm.Cell("B5").GetDouble());
        // Row 7 is the first component row; commas are stripped so the check does not depend on
        // thousands separators.
        Assert.Equal(["1", "RF-1", "PL2000", "BP200", "BASE PLATE", "150", "12", "235", "3.32", "3.32"],
            asm.Range("A7:J7").Cells().Select(c => c.GetFormattedString().Replace(",", "")));
        Assert.Equal("BR-1", book.Worksheet("WINDFAB").Cell("B4").GetString());
    }

    [Fact]
    public void MissingFabFile_IniReaderGivesNullAndAssembliesReaderThrows()
    {
        var folder = FabFolder();
        // Removing WIND_FAB.INI alone is enough to make the job incomplete for both readers.
        File.Delete(Path.Combine(folder, "WIND_FAB.INI"));

        Assert.Null(IniReader.Read(new BomSummary(folder)));
        Assert.Throws<FileNotFoundException>(() => AssembliesReader.Read(folder));
    }
}
