/*
 * Tests ReactOutReader on a React.out file assembled line by line. Foundation rows are
 * fixed-width: frame and column, two load rows, then bolt and plate fields from column 48.
 * Continuation rows add loads to the entry above them. Tables close at a line of '=' characters.
 * Footnote lines such as "5*  Frame Lines: 1,2" are stored for GetFootnote. Rigid frame reactions
 * spread over three header tables for the same frame and column merge into one object.
 */
using CaltaNia.Models.React;
using CaltaNia.Services;

namespace CaltaNia.Tests;

public class ReactOutTests
{
    /// <summary>
    /// Separator line that closes each table.
    /// </summary>
    private const string End = "================================================================================";

    // Foundation row: frame 0-7, column 7-13, two load rows, then bolt/plate fields at columns 48-78.
    private static readonly string FoundationRow =
        ("   1   A     " + "   1  2.53 -2.06   2  1.33  7.95").PadRight(48) + "   4" + " 0.750" + " " + "  8.00" + " " + "12.00" + " " + " 0.500";

    [Fact]
    public void Read_FoundationLoadsRigidFrameAndEndwallReactions()
    {
        // The path joins the new folder with the single file written into it.
        var path = Path.Combine(JobFolder.Create(("React.out", JobFolder.Lines(
            "REACTIONS",
            "Foundation_Loads(k )",
            "-----",
            "Frame  Column  Row  Horiz  Vert",
            FoundationRow,
            "                3  0.50 -1.20",
            End,
            "5*  Frame Lines: 1,2",
            "Rigid Frame Column Reactions(k )",
            "Frame  Col   Dead        Collateral  Live        Wind_Left1  Wind_Right1",
            "   1   B   0.10 1.20 0.30 0.40 0.50 0.60 0.70 0.80 0.90 1.00",
            "Frame  Col   Wind_Left2  Wind_Right2 Wind_Long1  Wind_Long2  Seismic_Left",
            "   1   B   2.10 2.20 2.30 2.40 2.50 2.60 2.70 2.80 2.90 3.00",
            "Frame  Col   Seismic_Right  Seismic_Long",
            "   1   B   4.10 4.20 4.30 4.40",
            End,
            "Endwall Column Reactions(k )",
            "Frame  Column  Dead   Wind   Wind",
            "Line   Line    Vert   Press  Suct",
            "   5   A   0.23   -0.78    5.11",
            End))), "React.out");

        var summary = ReactOutReader.Read(path);

        var entry = Assert.Single(summary.FoundationLoadEntries);
        // Values come from the tail of FoundationRow: "   4" is the bolt count, then 0.750
        // diameter, 8.00 width, 12.00 length and 0.500 thickness.
        Assert.Equal(("1", "A", 4, 0.75, 8.0, 12.0, 0.5), (entry.FrameLine, entry.ColumnLine, entry.AnchorBoltNumber, entry.AnchorBoltDiameter, entry.BasePlateWidth, entry.BasePlateLength, entry.BasePlateThickness));
        // Rows 1 and 2 come from the main line (2.53/-2.06 and 1.33/7.95), and row 3 from the
        // continuation line. The first pair on the main line is MaxPositive and the second
        // MaxNegative.
        Assert.Equal([(1, 2.53, -2.06, LoadType.MaxPositive), (2, 1.33, 7.95, LoadType.MaxNegative), (3, 0.5, -1.2, LoadType.MaxPositive)],
            entry.FoundationLoads.Select(l => (l.Id, l.Horizontal, l.Vertical, l.Type)));
        // The key keeps its star, and the space after the colon is gone in the stored text.
        Assert.Equal("Frame Lines:1,2", summary.GetFootnote("5*"));

        var frame = Assert.Single(summary.RigidFrameColumnReactions); // three tables merge into one reaction
        // Each data row holds two numbers per load column, horizontal then vertical. Dead 0.10
        // 1.20 gives vertical 1.2, Wind_Long1 is the third column of the second table (2.50), and
        // Seismic_Long is the second pair of the third table (4.40).
        Assert.Equal((1.2, 2.5, 4.4), (frame.DeadVertical, frame.WindLong1Horizontal, frame.SeismicLongVertical));

        var endwall = Assert.Single(summary.EndwallColumnReactions);
        // The two header lines are followed by one data row: dead vertical, then wind pressure and
        // wind suction horizontal.
        Assert.Equal(("5", "A", 0.23, -0.78, 5.11), (endwall.FrameLine, endwall.ColumnLine, endwall.DeadVertical, endwall.WindPressureHorizontal, endwall.WindSuctionHorizontal));
    }

    [Fact]
    public void Read_ContinuationRowWithFootnoteStarKeepsItsLoad()
    {
        var path = Path.Combine(JobFolder.Create(("React.out", JobFolder.Lines(
            "Foundation_Loads(k )",
            "Frame  Column  Row  Horiz  Vert",
            FoundationRow,
            "                3*  0.50 -1.20",
            End))), "React.out");

        var entry = Assert.Single(ReactOutReader.Read(path).FoundationLoadEntries);

        // "3*" on the continuation row is still read as load id 3, so the footnote star does not
        // drop the load.
        Assert.Equal([1, 2, 3], entry.FoundationLoads.Select(l => l.Id));
        Assert.Equal((0.5, -1.2), (entry.FoundationLoads[2].Horizontal, entry.FoundationLoads[2].Vertical));
    }

    [Fact]
    public void Read_MissingFileThrows()
    {
        // A missing React.out throws FileNotFoundException.
        Assert.Throws<FileNotFoundException>(() => ReactOutReader.Read(Path.Combine(JobFolder.Create(), "React.out")));
    }
}
