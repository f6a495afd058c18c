/*
 * Feeds BomReader a hand-built BOM.OUT plus the DT_METHD.SIZ units file, then checks the header,
 * pages, parts, page weights and filtered category totals it fills in on a BomSummary. Page rows
 * are built with fixed padding so the reader's column positions line up. Further tests cover a
 * web-punch line at the end of a page, jamb punch values, the two required input files, the metric
 * flag from option 21, and MatchAny's include, exclude and prefix rules.
 */
using CaltaNia.Library;
using CaltaNia.Models.Bom;
using CaltaNia.Services.Bom;
using CaltaNia.Services.Siz;

namespace CaltaNia.Tests;

public class BomTests
{
    /// <summary>
    /// Writes two DT_METHD.SIZ option lines: option 20 is FT, and the units argument becomes option
    /// 21, where 5 reads as metric and 1 as imperial.
    /// </summary>
    private static string DtMethod(string units) => JobFolder.Lines(" 'FT' .. 20 Length units", $" '{units}' .. 21 Units");

    // Fixed-width rows as the page regexes read them (BomSummary.cs, BomPartPlate.cs).
    private static readonly string Bom = JobFolder.Lines(
        "BILL OF MATERIALS",
        " J1234  Test Building  2024-01-15 10:30",
        " 1.RIGID FRAMES", "", "", "", "",
        "     2 " + "RF-1".PadRight(8) + "Rafter".PadRight(13) + "W12X26".PadRight(12) + "20'6\"".PadLeft(9) + "520.5".PadLeft(9) + "100.00".PadLeft(10),
        "     1 " + "RF-2".PadRight(8) + "Column".PadRight(13) + "W10X22".PadRight(12) + "14'0\"".PadLeft(9) + "300.0".PadLeft(9) + "60.00".PadLeft(10),
        "----------------------------------------",
        " 5.CONNECTION PLATES", "", "", "", "",
        "     4 " + "P1".PadRight(7) + "Cap Plate".PadRight(13) + "PL".PadRight(4) + "D1".PadLeft(5) + "0".PadLeft(3) + "0.375".PadLeft(6) + "8".PadLeft(7) + "1'0\"".PadLeft(8) + "10.2".PadLeft(7) + "5.00".PadLeft(8),
        "----------------------------------------");

    [Fact]
    public void Read_PagesPartsAndFilteredCategories()
    {
        // BomSummary only takes the folder path; nothing is read until BomReader.Read.
        var summary = new BomSummary(JobFolder.Create(("BOM.OUT", Bom), ("DT_METHD.SIZ", DtMethod("1"))));
        var filtered = new FilteredSummary();
        // Each filter names a page title, description patterns and the category its matches add up
        // to. 'Raf' matches as a substring and '^Cap' as a prefix.
        var config = new Config
        {
            Filters =
            [
                new ConfigBomSummaryFilter { Page = "Rigid Frames & Endwall Frames", Description = ["Raf"], Output = "Rafters" },
                new ConfigBomSummaryFilter { Page = "Connection Plates", Description = ["^Cap"], Output = "Plates" },
            ]
        };

        BomReader.Read(summary, filtered, config);

        Assert.Equal("J1234", summary.HeaderJobNumber);
        // The date and time come from the header line after the job number.
        Assert.Equal(new DateTime(2024, 1, 15, 10, 30, 0), summary.HeaderDateTime);
        Assert.False(summary.InputIsMetric);
        Assert.Equal([1, 5], summary.Pages.Select(p => p.Number));
        var rafter = summary.Pages[0].Parts[0];
        Assert.Equal((2, "RF-1", "Rafter", "W12X26", "20'6\"", 520.5), (rafter.Quantity, rafter.Mark, rafter.Description, rafter.Part, rafter.Length, rafter.Weight));
        // The page weight is the sum of the row weights, 520.5 + 300.0, with no multiplying by
        // quantity.
        Assert.Equal(820.5, summary.Pages[0].TotalWeight);
        var plate = Assert.IsType<BomPartPlate>(Assert.Single(summary.Pages[1].Parts));
        // Rows on the plates page become BomPartPlate, which keeps thickness as a number and width
        // and length as text.
        Assert.Equal((0.375, "8", "1'0\""), (plate.Thickness, plate.Width, plate.Length));

        var rafters = filtered.Categories.Single(c => c.Category == "Rafters");
        // Only RF-1 passes the 'Raf' filter. This gives weight 520.5, quantity 2, and length 2 ×
        // 246, because 20'6" is 246 in.
        Assert.Equal((520.5, 2, 2 * 246.0), (rafters.Weight, rafters.Quantity, rafters.Length));
        // 492 divided by 12 gives the standardized 41.
        Assert.Equal(41, rafters.LengthStandardized);
        var plates = filtered.Categories.Single(c => c.Category == "Plates");
        // Four cap plates at 1'0" each give 4 × 12 = 48.
        Assert.Equal((10.2, 4, 48.0), (plates.Weight, plates.Quantity, plates.Length));
    }

    [Fact]
    public void Read_WebPunchLinesEndingAPage_NextPageIsRead()
    {
        var lines = Bom.Split('\n').ToList();
        // IndexOf finds the first dashed line, so the Web= row becomes the last line of page 1.
        lines.Insert(lines.IndexOf("----------------------------------------"), "Web=".PadLeft(40) + " 12.000 24.000");
        var summary = new BomSummary(JobFolder.Create(("BOM.OUT", string.Join("\n", lines)), ("DT_METHD.SIZ", DtMethod("1"))));

        BomReader.Read(summary);

        // The punch line must not swallow the page break, so page 5 and its one part must still be
        // read.
        Assert.Equal([1, 5], summary.Pages.Select(p => p.Number));
        Assert.Equal(2, summary.Pages[0].Parts.Count);
        Assert.Equal("P1", Assert.Single(summary.Pages[1].Parts).Mark);
    }

    [Fact]
    public void Read_ImperialJambWebPunchesGiveThePunchValue()
    {
        var bom = JobFolder.Lines(
            "BILL OF MATERIALS",
            " J1234  Test Building  2024-01-15 10:30",
            " 2.JAMBS & HEADERS", "", "", "", "",
            "     2 " + "J-1".PadRight(7) + "Jamb".PadRight(12) + "C8X2.5".PadRight(10) + "D1".PadRight(12) + "P1".PadRight(9) + "10'0\"".PadLeft(10) + "50.0".PadLeft(7) + "20.00".PadLeft(8),
            "Web=".PadLeft(40) + " 12.000 24.000",
            "----------------------------------------");
        var summary = new BomSummary(JobFolder.Create(("BOM.OUT", bom), ("DT_METHD.SIZ", DtMethod("1"))));

        BomReader.Read(summary);

        var jamb = Assert.IsType<BomPartJambHeader>(Assert.Single(summary.Pages.Single().Parts));
        // For imperial input, the punch value is the numbers after Web= exactly as written.
        Assert.Equal("12.000 24.000", jamb.PunchValue(new UnitConverter(false, false), false, summary));
    }

    [Fact]
    public void Read_NeedsUnitsFileAndBomFile()
    {
        var noUnits = new BomSummary(JobFolder.Create(("BOM.OUT", Bom)));
        var noBom = new BomSummary(JobFolder.Create(("DT_METHD.SIZ", DtMethod("1"))));

        // Each missing file makes Read throw ApplicationException instead of leaving an empty
        // summary.
        Assert.Throws<ApplicationException>(() => BomReader.Read(noUnits));
        Assert.Throws<ApplicationException>(() => BomReader.Read(noBom));
    }

    [Theory]
    [InlineData("5", true)]
    [InlineData("1", false)]
    public void DtMethod_Option21Of5IsMetric(string units, bool metric)
    {
        Assert.Equal(metric, DtMethodReader.ReadIsMetric(JobFolder.Create(("DT_METHD.SIZ", DtMethod(units)))));
    }

    [Fact]
    public void DtMethod_DuplicateOptionThrows()
    {
        // Option 21 appears twice, once as 5 and once as 1, and the reader throws rather than pick
        // one.
        var folder = JobFolder.Create(("DT_METHD.SIZ", DtMethod("5") + " '1' .. 21 Units\n"));
        Assert.Throws<ApplicationException>(() => DtMethodReader.ReadIsMetric(folder));
    }

    [Theory]
    [InlineData("Rafter", null, true)]
    [InlineData("Rafter", new[] { "ft", "Col" }, true)]      // any substring
    [InlineData("Rafter", new[] { "Col" }, false)]
    [InlineData("Rafter", new[] { "!Raf" }, false)]          // "!" excludes
    [InlineData("Column", new[] { "!Raf", "Beam" }, true)]   // one "!" makes every entry an exclusion
    [InlineData("Beam", new[] { "!Raf", "Beam" }, false)]
    [InlineData("", new[] { "^" }, true)]                    // "^" alone means empty
    [InlineData("Rafter", new[] { "^" }, false)]
    [InlineData("Cap Plate", new[] { "^Cap" }, true)]        // "^x" means prefix
    [InlineData("End Cap", new[] { "^Cap" }, false)]
    public void MatchAny_FilterRules(string value, string[]? filters, bool expected)
    {
        // A null filter list matches any value, as the first case shows.
        Assert.Equal(expected, BomReader.MatchAny(value, filters));
    }
}
