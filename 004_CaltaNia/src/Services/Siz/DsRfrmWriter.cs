/*
 * Writes frame sections to DS_RFRM.SIZ in a folder as fixed "*" header lines, then one line per
 * section in the order given. A section counts as data only when both its depth and its area reach
 * the settings' minimums. Any other section is prefixed with "*", so the frame reader skips it.
 */
using CaltaNia.Constants;
using CaltaNia.Models.Siz;
using static CaltaNia.Models.Siz.SizModel;

namespace CaltaNia.Services.Siz;

public class DsRfrmWriter(IEnumerable<DsRfrm> rfrms) : SizWriterBase<DsRfrmSettings>
{
    /// <summary>
    /// Enumerated again on each Write call, so a deferred query is re-run.
    /// </summary>
    private readonly IEnumerable<DsRfrm> _rfrms = rfrms;

    public override string SizName => "DS_RFRM.SIZ";

    public override void Write(string filePath, DsRfrmSettings settings)
    {
        // Overwrites an existing file, and throws if the folder does not exist.
        using var writer = new StreamWriter(Path.Combine(filePath, SizName));
        writer.WriteLine($"*{DateTime.Now:yyyy-MM-dd}");
        writer.WriteLine("*------------------------------------*");
        writer.WriteLine("*");
        writer.WriteLine("*                                               DS_RFRM.SIZ");
        writer.WriteLine("*==============================================================================================================");
        writer.WriteLine("* Size     Area      Dep  W-Thk   F-Wid  F-Thk   Uwt     Rt        Ix       Sx      Rx       Iy      Sy     Ry");
        writer.WriteLine("*--------  -----   -----  -----   -----  -----  -----   -----    ------   ------   -----    -----   -----  -----");

        foreach (var rfrm in _rfrms)
        {
            // The size is quoted and padded to 11, and the numbers are left-aligned with three
            // decimals. A value wider than its column shifts later columns but still reads back,
            // since the reader splits on whitespace.
            var line = $"{("'" + rfrm.Size + "'").PadRight(11)}" +
                       $"{rfrm.Area,-7:0.000} " +
                       $"{rfrm.Depth,-6:0.000} " +
                       $"{rfrm.WebThickness,-7:0.000} " +
                       $"{rfrm.FlangeWidth,-6:0.000} " +
                       $"{rfrm.FlangeThickness,-6:0.000} " +
                       $"{rfrm.UnitWeight,-7:0.000} " +
                       $"{rfrm.RadiusOfGyration,-8:0.000} " +
                       $"{rfrm.MomentOfInertiaX,-8:0.000} " +
                       $"{rfrm.SectionModulusX,-8:0.000} " +
                       $"{rfrm.RadiusOfGyrationX,-8:0.000} " +
                       $"{rfrm.MomentOfInertiaY,-7:0.000} " +
                       $"{rfrm.SectionModulusY,-6:0.000} " +
                       $"{rfrm.RadiusOfGyrationY,-5:0.000}";

            // Both limits are inclusive. With minimums of 6 in and 2 in², depth 5.9 is commented
            // out even when its area is large.
            if (rfrm.Depth >= settings.MinimumDepthInches && rfrm.Area >= settings.MinimumAreaInchesSquared)
            {
                writer.WriteLine(line);
            }
            else
            {
                writer.WriteLine("*" + line);
            }
        }
    }
}
