/*
 * Writes the DsDcol items passed at construction to DS_DCOL.SIZ in the folder given as filePath.
 * The output is an asterisk-commented header followed by one row per item, with a quoted name and
 * 17 numbers in DsDcolReader's column order. Compared with the sibling writers, this layout pads
 * the name to 11 characters and prints Depth with two decimals. Rows whose Depth is below
 * settings.MinDepth are prefixed with an asterisk, so they remain in the file but are not read
 * back.
 */
using System.Runtime.CompilerServices;
using CaltaNia.Constants;
using CaltaNia.Models.Siz;
using static CaltaNia.Models.Siz.SizModel;


namespace CaltaNia.Services.Siz;

public class DsDcolWriter : SizWriterBase<DsDcolSettings>
{
    /// <summary>
    /// Enumerated lazily inside Write, once per call.
    /// </summary>
    private readonly IEnumerable<DsDcol> _dcols;

    public DsDcolWriter(IEnumerable<DsDcol> dcols)
    {
        _dcols = dcols;
    }
    public override string SizName => "DS_DCOL.SIZ";
    public override void Write(string filePath, DsDcolSettings settings)
    {
        string ccol = Path.Combine(filePath, SizName);
      
        // Creates or overwrites the target file; the using declaration disposes the writer at the
        // end of Write, which flushes the rows.
        using var streamWriter = new StreamWriter(ccol);
            
        // Header lines start with an asterisk so the reader passes over them; the date is local
        // time.
        streamWriter.WriteLine($"*{DateTime.Now:yyyy-MM-dd}");
        streamWriter.WriteLine("*------------------------------------*");
        streamWriter.WriteLine("*");
        streamWriter.WriteLine("*                                                   DS_DCOL.SIZ");
        streamWriter.WriteLine("*====================================================================================================================");
        streamWriter.WriteLine("*  Name    Dep      W   Thk   Lip   Rad    Area   Wt   Ixx    Sxx   Rxx   Iyy   Syy   Ryy     J     Cw    Ro     Xo");
        streamWriter.WriteLine("*           in     in   in     in    in    in2  lb/ft  in4    in3   in    in4   in3   in     in4   in6    in     in");
        streamWriter.WriteLine("*--------- ------ ---- ------ ---- ------ ----- ----- ------ ----- ----- ----- ----- ----- ------- ----- ----- ------");

        foreach (var comp in _dcols)
        {
            // Widths are minimums, so nothing is cut: Depth 10 prints as "10.00" padded to 6, and
            // a name longer than 9 characters plus its quotes pushes every later column right. The
            // single space after each field keeps the tokens separable for the reader.
            var line = $"'{comp.Name}'".PadRight(11) +
                       $"{comp.Depth,-6:0.00} " +        // D (6 spaces)
                       $"{comp.Width,-4:0.00} " +         // W (4 spaces)
                       $"{comp.Thickness,-5:0.0000} " +      // E (5 spaces)
                       $"{comp.LipSize,-4:0.00} " +       // Lip (4 spaces)
                       $"{comp.FilletRadius,-5:0.0000} " +    // Rad (5 spaces)
                       $"{comp.CrossSectionalArea,-5:0.000} " + // Area (5 spaces)
                       $"{comp.UnitWeight,-5:0.00} " +    // Weight (5 spaces)
                       $"{comp.MomentOfInertiaX,-6:0.000} " +  // Ixx (6 spaces)
                       $"{comp.SectionModulusX,-5:0.000} " +// Sxx (5 spaces)
                       $"{comp.RadiusOfGyrationX,-5:0.000} " +// Rxx (5 spaces)
                       $"{comp.MomentOfInertiaY,-5:0.000} " + // Iyy (5 spaces)
                       $"{comp.SectionModulusY,-5:0.000} " +// Syy (5 spaces)
                       $"{comp.RadiusOfGyrationY,-5:0.000} " +// Ryy (5 spaces)
                       $"{comp.TorsionalConstant,-7:0.00000} " +      // Torsional Constant (7 spaces)
                       $"{comp.WarpingConstant,-5:0.00} " +    // Warping Constant (5 spaces)
                       $"{comp.PolarRadiusOfGyration,-5:0.00} " +  // Polar Radius of Gyration (5 spaces)
                       $"{comp.DistanceToShearCenter,-6:0.00}";    // Distance to Shear Center (6 spaces)

            // For example, with MinDepth 8 a row of Depth 8 is written as is, while Depth 7.5 gets
            // a leading asterisk and is skipped on reading.
            if (comp.Depth >= settings.MinDepth)
            {
                streamWriter.WriteLine($"{line}");
            }
            else
            {
                streamWriter.WriteLine($"*{line}");
            }
        }
    }
}
