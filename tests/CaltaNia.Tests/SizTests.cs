/*
 * Tests the SIZ shape tables. DsCcolWriter writes DS_CCOL.SIZ into a folder, writing rows
 * shallower than MinDepth as lines starting "*'", and DsCcolReader reads back only the active
 * rows. The default W-shape tables are checked for consistent areas and weights. A hand-made file
 * checks that reading stops at STOP and skips rows with too few fields.
 */
using CaltaNia.Models.Siz;
using CaltaNia.Services.Siz;

namespace CaltaNia.Tests;

public class SizTests
{
    [Fact]
    public void DsCcol_DefaultTableRoundTripsAndShallowRowsAreCommentedOut()
    {
        var folder = JobFolder.Create();
        var table = DefaultDsCcol.Default().ToList();

        // MinDepth 9 comments out every default row with depth below 9.
        new DsCcolWriter(table).Write(folder, new DsCcolSettings { MinDepth = 9 });
        var read = DsCcolReader.Read(folder).ToList();

        var kept = table.Where(r => r.Depth >= 9).ToList();
        Assert.NotEmpty(kept);
        Assert.True(kept.Count < table.Count);
        Assert.Equal(kept.Select(r => (r.Name, r.Depth, r.UnitWeight, r.DistanceToShearCenter)),
                     read.Select(r => (r.Name, r.Depth, r.UnitWeight, r.DistanceToShearCenter)));
        var lines = File.ReadAllLines(Path.Combine(folder, "DS_CCOL.SIZ"));
        // Each row dropped by depth becomes exactly one "*'" line in the file.
        Assert.Equal(table.Count - kept.Count, lines.Count(l => l.StartsWith("*'")));
    }

    [Fact]
    public void DefaultWShapeTables_AreasAgreeWithUnitWeights()
    {
        // Steel at 490 lb/ft³ weighs 3.40 lb per foot for each square inch of section.
        var rows = DefaultDsRcol.Default().Select(r => (r.Size, Area: r.CrossSectionalArea, r.UnitWeight))
            .Concat(DefaultDsRfrm.Default().Select(r => (r.Size, r.Area, r.UnitWeight)));

        // Allows ±6%. For example, a 26 lb/ft section needs an area near 26 / 3.4 ≈ 7.65 in².
        Assert.All(rows, r => Assert.InRange(r.UnitWeight / 3.4 / r.Area, 0.94, 1.06));
    }

    [Fact]
    public void DsCcol_StopsAtStopAndSkipsShortRows()
    {
        // A name followed by the numbers 1 to 17. Depth reads the first number and
        // DistanceToShearCenter the seventeenth.
        var row = "'C8' " + string.Join(" ", Enumerable.Range(1, 17));
        // The "* header" line, the three-number row and the blank line are all skipped. STOP ends
        // reading, so the row after it is never read.
        var folder = JobFolder.Create(("DS_CCOL.SIZ", JobFolder.Lines("* header", row, "'SHORT' 1 2 3", "", "STOP", row)));

        var read = Assert.Single(DsCcolReader.Read(folder));

        Assert.Equal(("C8", 1.0, 17.0), (read.Name, read.Depth, read.DistanceToShearCenter));
    }
}
