/*
 * Writes girt sections to DS_RGIRT.SIZ in a folder as fixed "*" header lines, then one line per
 * section in the order given. A section is written as data only when both its depth and its area
 * reach the settings' minimums. Otherwise it is written with a leading "*", so the girt reader
 * skips it.
 */
using CaltaNia.Constants;
using CaltaNia.Models.Siz;
using static CaltaNia.Models.Siz.SizModel;

namespace CaltaNia.Services.Siz;

public class DsRgirtWriter(IEnumerable<DsRgirt> rgirts) : SizWriterBase<DsRgirtSettings>
{
    /// <summary>
    /// Enumerated again on every Write call, so a deferred query is re-run.
    /// </summary>
    private readonly IEnumerable<DsRgirt> _rgirts = rgirts;

    public override string SizName => "DS_RGIRT.SIZ";

    public override void Write(string filePath, DsRgirtSettings settings)
    {
        // Overwrites an existing file, and throws if the folder does not exist.
        using var writer = new StreamWriter(Path.Combine(filePath, SizName));
        writer.WriteLine($"*{DateTime.Now:yyyy-MM-dd}");
        writer.WriteLine("*------------------------------------*");
        writer.WriteLine("*");
        writer.WriteLine("*                                              DS_RGIRT.SIZ");
        // This title is fixed text, and no section shape is checked here.
        writer.WriteLine("*                                Hot-Rolled I-Beam Sections used as Girts");
        writer.WriteLine("*==============================================================================================================");
        writer.WriteLine("* Size     Area    Dep    W-Thk   F-Wid  F-Thk   Uwt     Rt        Ix       Sx      Rx       Iy      Sy     Ry");
        writer.WriteLine("*--------  -----   -----  -----   -----  -----  -----   -----    ------   ------   -----    -----   -----  -----");

        foreach (var rgirt in _rgirts)
        {
            // The size is quoted and padded to 11, and each number is left-aligned with three
            // decimals. For example, Area 2.96 becomes "2.960" padded to seven characters.
            var line = $"{("'" + rgirt.Size + "'").PadRight(11)}" +
                       $"{rgirt.Area,-7:0.000} " +
                       $"{rgirt.Depth,-6:0.000} " +
                       $"{rgirt.WebThickness,-7:0.000} " +
                       $"{rgirt.FlangeWidth,-6:0.000} " +
                       $"{rgirt.FlangeThickness,-6:0.000} " +
                       $"{rgirt.UnitWeight,-7:0.000} " +
                       $"{rgirt.RadiusOfGyration,-8:0.000} " +
                       $"{rgirt.MomentOfInertiaX,-8:0.000} " +
                       $"{rgirt.SectionModulusX,-8:0.000} " +
                       $"{rgirt.RadiusOfGyrationX,-8:0.000} " +
                       $"{rgirt.MomentOfInertiaY,-7:0.000} " +
                       $"{rgirt.SectionModulusY,-6:0.000} " +
                       $"{rgirt.RadiusOfGyrationY,-5:0.000}";

            // Both limits are inclusive and both must hold. With minimums of 8 in and 3 in², depth
            // 7.89 is commented out whatever its area.
            if (rgirt.Depth >= settings.MinimumDepthInches && rgirt.Area >= settings.MinimumAreaInchesSquared)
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
