/*
 * Writes the DsCgirt items supplied at construction to DS_CGIRT.SIZ inside the folder passed as
 * filePath. It produces an asterisk-commented header, then one fixed-layout row per item: a quoted
 * name and 17 numbers in DsCgirtReader's column order. Items with Depth below settings.MinDepth
 * are still written, but behind a leading asterisk. As a result they stay visible in the file
 * while the reader ignores them.
 */
using System.Runtime.CompilerServices;
using CaltaNia.Constants;
using CaltaNia.Models.Siz;
using static CaltaNia.Models.Siz.SizModel;

namespace CaltaNia.Services.Siz;

public class DsCgirtWriter : SizWriterBase<DsCgirtSettings>
{
    /// <summary>
    /// Enumerated only when Write runs, once per call, so the output reflects the sequence's
    /// contents at that moment.
    /// </summary>
    private readonly IEnumerable<DsCgirt> _cgirts;

    public DsCgirtWriter(IEnumerable<DsCgirt> cgirts)
    {
        _cgirts = cgirts;
    }
    public override string SizName => "DS_CGIRT.SIZ";
    public override void Write(string filePath, DsCgirtSettings settings)
    {
        string sizPath = Path.Combine(filePath, SizName);
      
        // An existing file of this name is overwritten; the using declaration closes and flushes
        // it when the method exits.
        using var streamWriter = new StreamWriter(sizPath);
            
        // All header lines start with an asterisk so the reader skips them; the date is local
        // time.
        streamWriter.WriteLine($"*{DateTime.Now:yyyy-MM-dd}");
        streamWriter.WriteLine("*------------------------------------*");
        streamWriter.WriteLine("*");
        streamWriter.WriteLine("*                                                   DS_CGIRT.SIZ");
        streamWriter.WriteLine("*====================================================================================================================");
        streamWriter.WriteLine("*  Name     Dep    W    Thk    Lip   Rad   Area   Wt    Ixx    Sxx   Rxx   Iyy   Syy   Ryy     J     Cw    Ro     Xo");
        streamWriter.WriteLine("*           in     in    in     in    in    in2  lb/ft  in4    in3   in    in4   in3   in     in4    in6   in     in");
        streamWriter.WriteLine("*---------  ------ ---- ------ ---- ------ ----- ----- ------ ----- ----- ----- ----- ----- ------- ------ ----- ------");

        foreach (var comp in _cgirts)
        {
            // The quotes let a name with spaces survive as one token, and padding to 12 never
            // truncates a longer name. Alignments are minimum widths, so Depth 8 gives "8.000"
            // padded to 6 characters, while 12.5 gives "12.500" with no padding. The trailing
            // space after each field keeps adjacent numbers separate even when a value overflows
            // its column.
            var line = $"'{comp.Name}'".PadRight(12) +
                       $"{comp.Depth,-6:0.000} " +        // D (6 spaces)
                       $"{comp.Width,-4:0.00} " +         // W (4 spaces)
                       $"{comp.Thickness,-6:0.0000} " +      // E (6 spaces)
                       $"{comp.LipSize,-4:0.00} " +       // Lip (4 spaces)
                       $"{comp.FilletRadius,-6:0.0000} " +    // Rad (6 spaces)
                       $"{comp.CrossSectionalArea,-5:0.000} " + // Area (5 spaces)
                       $"{comp.UnitWeight,-5:0.00} " +    // Weight (5 spaces)
                       $"{comp.MomentOfInertiaX,-6:0.000} " +  // Ixx (6 spaces)
                       $"{comp.SectionModulusX,-5:0.000} " +// Sxx (5 spaces)
                       $"{comp.RadiusOfGyrationX,-5:0.000} " +// Rxx (5 spaces)
                       $"{comp.MomentOfInertiaY,-5:0.000} " + // Iyy (5 spaces)
                       $"{comp.SectionModulusY,-5:0.000} " +// Syy (5 spaces)
                       $"{comp.RadiusOfGyrationY,-5:0.000} " +// Ryy (5 spaces)
                       $"{comp.TorsionalConstant,-7:0.00000} " +      // Torsional Constant (7 spaces)
                       $"{comp.WarpingConstant,-6:0.00} " +    // Warping Constant (6 spaces)
                       $"{comp.PolarRadiusOfGyration,-5:0.00} " +  // Polar Radius of Gyration (5 spaces)
                       $"{comp.DistanceToShearCenter,-6:0.00}";    // Distance to Shear Center (6 spaces)

            // Add an asterisk if the depth is below the minimum depth
            if (comp.Depth >= settings.MinDepth)
            {
                streamWriter.WriteLine($"{line}");
            }
            else
            {
                // For example, with MinDepth 6 a row of Depth 4 becomes "*'name' 4.000 ..." and is
                // skipped when read back, while a depth of exactly 6 is kept.
                streamWriter.WriteLine($"*{line}");
            }
        }
    }
}
