/*
 * Writes DESCTRL.IN files from numbered sections and checks that DesCtrlReader pairs each value
 * with its two stacked header words. It also checks that BuildingModel, GeometryCalculator and the
 * edge factories derive roof kind, heights, bays, perimeter and edges from those values. Section
 * and Row pad every cell to 20 characters, so each header word starts in the same column as the
 * value under it. The last test runs all four edge factories over one building and exports them to
 * CSV, checking counts and lengths against worked figures.
 */
using CaltaNia.Core.Factories;
using CaltaNia.Core.Services;
using CaltaNia.Exporters;
using CaltaNia.Mapping;
using CaltaNia.Models;
using CaltaNia.Services;

namespace CaltaNia.Tests;

public class DesCtrlTests
{
    // DESCTRL.IN sections: "*( n) title :", '*' header rows (words aligned over their values), values, a blank line.
    private static string Section(int n, string[] top, string[] bottom, params string[][] rows) =>
        JobFolder.Lines([$"*({n,3}) Section {n} :", Row("* ", top), Row("* ", bottom), .. rows.Select(r => Row("  ", r)), ""]);

    /// <summary>
    /// Trailing blanks are trimmed, so empty header cells at the end of a row disappear while those
    /// in the middle keep their 20-character columns.
    /// </summary>
    private static string Row(string lead, string[] cells) => (lead + string.Concat(cells.Select(c => c.PadRight(20)))).TrimEnd();

    /// <summary>
    /// Geometry: width 40, length 100, both eaves 14, peak offset 20 (half the width) and roof
    /// slope 1.0.
    /// </summary>
    private static readonly string Geometry = Section(9,
        ["Build", "Build", "Build", "L_Eave", "R_Eave", "Peak", "L_Roof"],
        ["Type", "Width", "Length", "Height", "Height", "Offset", "Slope"],
        ["CL", "40.0", "100.0", "14.0", "14.0", "20.0", "1.0"]);

    /// <summary>
    /// Bays: wall 1 has 2 bays of 20, and wall 2 has 4 bays of 25.
    /// </summary>
    private static readonly string Bays = Section(12, ["Wall", "Bay", "No."], ["Id", "Width", "Bays"],
        ["1", "20.0", "2"], ["2", "25.0", "4"]);

    /// <summary>
    /// The file starts with a title line and a blank line before the first section.
    /// </summary>
    private static string DesCtrl(params string[] sections) => JobFolder.Create(("DESCTRL.IN", "DESCTRL job file\n\n" + string.Concat(sections)));

    [Fact]
    public void Read_MatchesEachValueToItsStackedHeader()
    {
        var summary = new DesCtrlSummary(DesCtrl(Geometry, Bays));

        DesCtrlReader.Read(summary);

        // Keys join the top and bottom header words with a space, so "Build" over "Width" gives
        // "Build Width".
        Assert.Equal("40.0", summary.GetValue(9, "Build Width"));
        Assert.Equal("100.0", summary.GetValue(9, "Build Length"));
        Assert.Equal(14.0, summary.GetDouble(9, "L_Eave Height"));
        Assert.Equal("1.0", summary.GetValue(9, "L_Roof Slope"));
        // Section 12 has two rows of three values, which gives six entries.
        Assert.Equal(6, summary.Section(12).Count());
        // An unknown header gives an empty string, not null or an exception.
        Assert.Equal(string.Empty, summary.GetValue(9, "No Such Header"));
    }

    [Fact]
    public void Read_MissingFileThrows()
    {
        var summary = new DesCtrlSummary(JobFolder.Create());
        Assert.Throws<ApplicationException>(() => DesCtrlReader.Read(summary));
    }

    [Fact]
    public void SectionsMapToRowsAndBuildingModel()
    {
        var summary = new DesCtrlSummary(DesCtrl(Geometry, Bays,
            Section(20, ["Surf", "Surface_Ext", "Surface_Ext"], ["Id", "Left", "Right"], ["2", "1.5", "2.5"])));
        DesCtrlReader.Read(summary);

        // MapSequentialSection turns each row of section 12 into a BayData, in file order.
        var bays = summary.MapSequentialSection<BayData>(12);
        var model = new BuildingModel(summary);

        Assert.Equal([(1, 20.0, 2), (2, 25.0, 4)], bays.Select(b => (b.WallId, b.Width, b.Quantity)));
        Assert.Equal(RoofKind.SymGable, model.RoofType);
        // The peak is 20 from the eave, and slope 1.0 rises 1 per 12, so the height is 14 + 20/12
        // ≈ 15.667.
        Assert.Equal(14 + 20 / 12.0, model.PeakHeight, 6);
        Assert.Equal(4, model.GetBayCountForWall(4)); // wall 4 mirrors wall 2
        // The overhangs come from surface 2 in section 20.
        Assert.Equal((1.5, 2.5), (model.Overhang2Left, model.Overhang2Right));
    }

    [Theory]
    [InlineData("20.0", "14.0", RoofKind.SymGable)]
    [InlineData("0", "16.0", RoofKind.AsymGable)]
    [InlineData("10.0", "14.0", RoofKind.Unknown)]
    public void BuildingModel_RoofKindFromPeakOffsetAndEaves(string peakOffset, string rightEave, RoofKind expected)
    {
        // Only the right eave and the peak offset vary. Half-width offset with equal eaves gives a
        // symmetric gable, zero offset with unequal eaves an asymmetric one, and 10 with equal
        // eaves fits neither.
        var summary = new DesCtrlSummary(DesCtrl(Section(9,
            ["Build", "Build", "Build", "L_Eave", "R_Eave", "Peak", "L_Roof"],
            ["Type", "Width", "Length", "Height", "Height", "Offset", "Slope"],
            ["CL", "40.0", "100.0", "14.0", rightEave, peakOffset, "1.0"]), Bays));
        DesCtrlReader.Read(summary);

        Assert.Equal(expected, new BuildingModel(summary).RoofType);
    }

    [Fact]
    public void BuildingModel_GableWithZeroPeakOffset_RisesOverHalfTheWidth()
    {
        var summary = new DesCtrlSummary(DesCtrl(Section(9,
            ["Build", "Build", "Build", "L_Eave", "R_Eave", "Peak", "L_Roof"],
            ["Type", "Width", "Length", "Height", "Height", "Offset", "Slope"],
            ["CL", "40.0", "100.0", "14.0", "14.0", "0", "1.0"]), Bays));
        DesCtrlReader.Read(summary);

        var model = new BuildingModel(summary);

        Assert.Equal(RoofKind.SymGable, model.RoofType);
        // With zero offset and equal eaves the peak is taken at mid-width, so the height matches
        // the 20-offset case.
        Assert.Equal(14 + 20 / 12.0, model.PeakHeight, 6);
    }

    [Fact]
    public async Task EdgeFactories_GeometryAndCsvExport()
    {
        // Section 13 holds two openings: the 12-wide one on wall 1 is the door later deducted from
        // the base, and the 4 × 3 one on wall 2 is the window. Sections 29 and 44 add extensions
        // on walls 2 and 4.
        var folder = DesCtrl(Geometry, Bays,
            Section(13, ["Wall", "No.", "Bay", "", "", "", "", "Sill", "Base", "Panel"],
                ["Id", "Open", "Id", "Width", "Height", "Offset", "Type", "Height", "Elev", "Opt"],
                ["1", "1", "1", "12.0", "14.0", "4.0", "1", "0.0", "0.0", "N"],
                ["2", "1", "2", "4.0", "3.0", "2.0", "2", "4.0", "0.0", "N"]),
            Section(20, ["Surf", "Surface_Ext", "Surface_Ext"], ["Id", "Left", "Right"], ["2", "2.0", "2.0"], ["3", "2.0", "2.0"]),
            Section(29, ["Wall", "No.", "Bay_Id", "Bay_Id", "", "", "Purl_Extend", "Purl_Extend"],
                ["Id", "Ext", "St", "End", "Width", "Slope", "Start", "End"],
                ["2", "1", "1", "3", "6.0", "1.0", "1.5", "1.5"]),
            Section(44, ["Wall", "No.", "Bay_Id", "Bay_Id", "", "", "", "Purl_Extend", "Purl_Extend"],
                ["Id", "Ext", "St", "End", "Width", "Height", "Slope", "Start", "End"],
                ["4", "1", "2", "4", "5.0", "10.0", "2.0", "0.0", "0.0"]));
        var summary = new DesCtrlSummary(folder);
        DesCtrlReader.Read(summary);
        var model = new BuildingModel(summary);
        var calculator = new GeometryCalculator(model);

        var main = new MainBuildingEdgeFactory(model, summary).GenerateEdges().ToList();
        var openings = new DoorWindowEdgeFactory(model, summary).GenerateEdges().ToList();
        var canopies = new CanopyEdgeFactory(model, summary).GenerateEdges().ToList();
        var gables = new GableExtensionEdgeFactory(model, summary).GenerateEdges().ToList();

        // The rake spans half the width: a run of 20 and a rise of 20 × 1/12, combined by
        // Pythagoras.
        double rake = Math.Sqrt(20 * 20 + (20 / 12.0) * (20 / 12.0));
        // The base perimeter 2 × (40 + 100) = 280, less the 12-wide door, gives 268.
        Assert.Equal(2 * (40 + 100) - 12, calculator.CalculateAdjustedBasePerimeter(summary));
        Assert.Equal(rake, new RakeRunCalculator(model).CalculateMainBuildingRakeRuns()[3], 6);
        // Wall 2's four bays of 25 give five positions, from 0 to 100.
        Assert.Equal([0.0, 25, 50, 75, 100], calculator.GetBayPositions(2));
        Assert.Equal(14, main.Count);
        Assert.Equal(268, main.Single(e => e.EdgeType == "Base").Length);
        // Four of the main edges are rakes of exactly that length.
        Assert.Equal(4, main.Count(e => e.EdgeType == "Rake" && Math.Abs(e.Length - rake) < 1e-9));
        Assert.Equal(6, openings.Count); // door: jambs, header, base removal; window: jambs, header, sill
        Assert.Equal(12, openings.OfType<Core.Models.Edges.DoorBaseRemovalEdge>().Single().RemovedLength);
        Assert.Equal(8, canopies.Count);
        Assert.Equal(53, canopies.First(c => c.WallId == 2 && c.CanopyEdgeType == "Wall").Length); // bays 1-3: 50 + 1.5 + 1.5
        Assert.Equal(12, gables.Count);

        var csv = Path.Combine(folder, "edges.csv");
        await SimpleCsvExporter.ExportAllEdgesToCsvAsync(main, openings, canopies,
            gables.Select(g => new GableExtensionForExport { EdgeID = g.EdgeID, Name = g.Name, Length = g.Length, LengthCalculation = g.LengthCalculation }),
            csv);

        var text = File.ReadAllLines(csv);
        // The total of 40 is the sum of the four lists: 14 + 6 + 8 + 12.
        Assert.Contains("Total Edges: 40", text);
        Assert.Contains("Door Base Deductions: 1 doors, 12.00 ft total", text);
        // Edge ids join a prefix, a wall or edge part and a three-digit counter, and the door
        // deduction is written as a negative length.
        Assert.Contains(text, l => l.StartsWith("BldMain.Wall.Base.001,") && l.Contains(",268.00,"));
        Assert.Contains(text, l => l.StartsWith("DoorRemoval.W1.Base.001,") && l.Contains(",-12.00,"));
    }
}
