/*
 * Writes column sections to DS_RCOL.SIZ in a folder as fixed "*" header lines, then one line per
 * section in the order given. A section is written as data only when both its depth and its area
 * reach the settings' minimums. Otherwise it is written with a leading "*", so the column reader
 * skips it.
 */
using CaltaNia.Constants;
using CaltaNia.Models.Siz;
using static CaltaNia.Models.Siz.SizModel;

namespace CaltaNia.Services.Siz;

public class DsRcolWriter(IEnumerable<DsRcol> rcols) : SizWriterBase<DsRcolSettings>
{
    /// <summary>
    /// Enumerated again on every Write call, so a deferred query is re-run each time.
    /// </summary>
    private readonly IEnumerable<DsRcol> _rcols = rcols;

    public override string SizName => "DS_RCOL.SIZ";

    public override void Write(string filePath, DsRcolSettings settings)
    {
        // Overwrites an existing file, and throws if the folder does not exist.
        using var writer = new StreamWriter(Path.Combine(filePath, SizName));
        writer.WriteLine($"*{DateTime.Now:yyyy-MM-dd}");
        writer.WriteLine("*------------------------------------*");
        writer.WriteLine("*");
        writer.WriteLine("*                                               DS_RCOL.SIZ");
        writer.WriteLine("*==============================================================================================================");
        writer.WriteLine("* Size     Area      Dep  W-Thk   F-Wid  F-Thk   Uwt     Rt        Ix       Sx      Rx       Iy      Sy     Ry");
        writer.WriteLine("*--------  -----   -----  -----   -----  -----  -----   -----    ------   ------   -----    -----   -----  -----");

        foreach (var rcol in _rcols)
        {
            // The size is quoted and padded to 11, and each number is written with three decimals,
            // left-aligned to a minimum width. For example, Depth 9.87 becomes "9.870".
            var line = $"{("'" + rcol.Size + "'").PadRight(11)}" +
                       $"{rcol.CrossSectionalArea,-7:0.000} " +
                       $"{rcol.Depth,-6:0.000} " +
                       $"{rcol.WebThickness,-7:0.000} " +
                       $"{rcol.FlangeWidth,-6:0.000} " +
                       $"{rcol.FlangeThickness,-6:0.000} " +
                       $"{rcol.UnitWeight,-7:0.000} " +
                       $"{rcol.RadiusOfGyration,-8:0.000} " +
                       $"{rcol.MomentOfInertiaX,-8:0.000} " +
                       $"{rcol.SectionModulusX,-8:0.000} " +
                       $"{rcol.RadiusOfGyrationX,-8:0.000} " +
                       $"{rcol.MomentOfInertiaY,-7:0.000} " +
                       $"{rcol.SectionModulusY,-6:0.000} " +
                       $"{rcol.RadiusOfGyrationY,-6:0.000}";

            // Both limits are inclusive and both must hold. With minimums of 8 in and 3 in², a
            // section with depth 10 and area 2.5 is commented out because of its area.
            if (rcol.Depth >= settings.MinimumDepthInches && rcol.CrossSectionalArea >= settings.MinimumAreaInchesSquared)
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
