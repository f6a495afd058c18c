/*
 * Writes the DsEave items given at construction to DS_EAVE.SIZ in the folder passed as filePath.
 * It emits an asterisk-commented header, then one fixed-layout row per item: a quoted size label
 * and 17 numbers in DsEaveReader's column order. Rows are kept uncommented only when their Depth
 * is exactly 8, 10 or 12 with the matching settings flag on, or when Size is "@EAVEHI". Every
 * other row is prefixed with an asterisk, so the reader skips it.
 */
using System.Runtime.CompilerServices;
using CaltaNia.Constants;
using CaltaNia.Models.Siz;
using static CaltaNia.Models.Siz.SizModel;

namespace CaltaNia.Services.Siz;

public class DsEaveWriter : SizWriterBase<DsEaveSettings>
{
    /// <summary>
    /// Enumerated lazily, once per Write call.
    /// </summary>
    private readonly IEnumerable<DsEave> _eaves;

    public DsEaveWriter(IEnumerable<DsEave> eaves)
    {
        _eaves = eaves;
    }
    public override string SizName => "DS_EAVE.SIZ";
    public override void Write(string filePath, DsEaveSettings settings)
    {
        string eave = Path.Combine(filePath, SizName);
      
        
        // Creates or overwrites the file; the using declaration closes and flushes it when Write
        // returns.
        using var streamWriter = new StreamWriter(eave);
            
        // Each header line starts with an asterisk, so the reader ignores it; the date is local
        // time.
        streamWriter.WriteLine($"*{DateTime.Now:yyyy-MM-dd}");
        streamWriter.WriteLine("*------------------------------------*");
        streamWriter.WriteLine("*");
        streamWriter.WriteLine("*                                                   DS_EAVE.SIZ");
        streamWriter.WriteLine("*                                      Roof Slopes less than or equal to 1:12");
        streamWriter.WriteLine("*====================================================================================================================");
        streamWriter.WriteLine("* Siz      D   W   Thk     d     Rad   Area    Wt    Ixx     Sxx    Rxx    Iyy   Syy   Ryy     J        Cw     ro      xo");
        streamWriter.WriteLine("*         in  in   in     in     in    in^2  lb/ft   in^4    in^3   in     in^4  in^3  in     in^4     in^6    in      in");
        streamWriter.WriteLine("*------   --  ---  ----  -----  -----  ----- ----- -------- -----  -----  ----- ----- ----- --------  ------  -----  ------");

        foreach (var comp in _eaves)
        {
            // Depth and Width have no format string, so they print in the default form: 8 gives
            // "8" padded to 3, and 8.5 gives "8.5". The other columns use fixed decimals as
            // minimum widths that are never cut; for example, Thickness 0.06 prints as "0.060",
            // wider than 4. The trailing space after each field keeps the tokens separable.
            var line = $"'{comp.Size}'".PadRight(10) +
                       $"{comp.Depth,-3} " +        // D (3 spaces)
                       $"{comp.Width,-4} " +         // W (4 spaces)
                       $"{comp.Thickness,-4:0.000} " +      // E (4 spaces)
                       $"{comp.AdditionalDepth,-6:0.000} " +       // d (6 spaces)
                       $"{comp.FilletRadius,-6:0.0000} " +    // Rad (6 spaces)
                       $"{comp.CrossSectionalArea,-5:0.000} " + // Area (5 spaces)
                       $"{comp.UnitWeight,-5:0.00} " +    // Weight (5 spaces)
                       $"{comp.MomentOfInertiaX,-8:0.000} " +  // Ixx (8 spaces)
                       $"{comp.SectionModulusX,-6:0.000} " +// Sxx (6 spaces)
                       $"{comp.RadiusOfGyrationX,-6:0.000} " +// Rxx (6 spaces)
                       $"{comp.MomentOfInertiaY,-5:0.000} " + // Iyy (5 spaces)
                       $"{comp.SectionModulusY,-5:0.000} " +// Syy (5 spaces)
                       $"{comp.RadiusOfGyrationY,-5:0.000} " +// Ryy (5 spaces)
                       $"{comp.TorsionalConstant,-9:0.000000} " +      // Torsional Constant (9 spaces)
                       $"{comp.WarpingConstant,-7:0.000} " +    // Warping Constant (7 spaces)
                       $"{comp.PolarRadiusOfGyration,-6:0.000} " +  // Polar Radius of Gyration (6 spaces)
                       $"{comp.DistanceToShearCenter,-6:0.000}";    // Distance to Shear Center (6 spaces)

            // Add an asterisk unless the depth is selected or the size is @EAVEHI
            if (settings.Include8Inch && comp.Depth == 8 || settings.Include10Inch && comp.Depth == 10 || settings.Include12Inch && comp.Depth == 12 || comp.Size == "@EAVEHI")
            {
                // Because && binds tighter than ||, each flag admits only its own depth, and a row
                // sized "@EAVEHI" is written plain whatever its depth or the flags. Depths are
                // compared exactly, so 10.0 matches but 10.5 never does.
                streamWriter.WriteLine($"{line}");
            }
            else
            {
                // For example, with only Include8Inch set, a Depth 10 row is written as "*'size'
                // 10 ..." and DsEaveReader skips it.
                streamWriter.WriteLine($"*{line}");
            }
        }
    }
}
