/*
 * Writes jamb sections to DS_JAMB.SIZ in a folder as a fixed header followed by one line per
 * section, in the order given. Every header line begins with "*". A section whose Depth is below
 * the settings' MinDepth is also written with a leading "*", so the jamb reader skips it while it
 * stays visible in the file.
 */
using CaltaNia.Constants;
using CaltaNia.Models.Siz;
using static CaltaNia.Models.Siz.SizModel;

namespace CaltaNia.Services.Siz
{
    public class DsJambWriter(IEnumerable<DsJamb> jambs) : SizWriterBase<DsJambSettings>
    {
        /// <summary>
        /// Enumerated anew on every Write call, so a deferred query is re-run each time.
        /// </summary>
        private readonly IEnumerable<DsJamb> _jambs = jambs;

        public override string SizName => "DS_JAMB.SIZ";

        public override void Write(string filePath, DsJambSettings settings)
        {
            // The argument is a folder. StreamWriter creates the file or overwrites an existing
            // one, and it throws if the folder does not exist.
            using var writer = new StreamWriter(Path.Combine(filePath, SizName));
            writer.WriteLine($"*{DateTime.Now:yyyy-MM-dd}");
            writer.WriteLine("*------------------------------------*");
            writer.WriteLine("*");
            writer.WriteLine("*                                                DS_JAMB.SIZ");
            // This note is fixed text, and no width check is made here.
            writer.WriteLine("*                          Jamb minimum flange width = 3 1/2\" due to welding issues");
            writer.WriteLine("*====================================================================================================================");
            writer.WriteLine("*  Name    Dep      W     Thk  Lip   Rad    Area  Wt    Ixx    Sxx   Rxx   Iyy   Syy   Ryy     J      Cw    Ro     Xo");
            writer.WriteLine("*           in     in     in    in    in     in2 lb/ft  in4    in3   in    in4   in3   in     in4    in6    in     in");
            writer.WriteLine("*--------- ------- ---- ------ ---- ------ ----- ------ ------ ----- ----- ----- ----- ----- ------- ------ ----- ------");

            foreach (var jamb in _jambs)
            {
                // The quoted name is padded to 11 characters, and each number is left-aligned to a
                // minimum width with one space after it. A wider value pushes later columns right
                // but still reads back, because the reader splits on whitespace and quotes. For
                // example, Depth 8 becomes "8.000" padded to seven characters.
                var line = $"{("'" + jamb.Name + "'").PadRight(11)}" +
                           $"{jamb.Depth,-7:0.000} " +
                           $"{jamb.Width,-4:0.00} " +
                           $"{jamb.Thickness,-6:0.0000} " +
                           $"{jamb.LipSize,-4:0.00} " +
                           $"{jamb.FilletRadius,-6:0.0000} " +
                           $"{jamb.CrossSectionalArea,-5:0.000} " +
                           $"{jamb.UnitWeight,-6:0.00} " +
                           $"{jamb.MomentOfInertiaX,-6:0.000} " +
                           $"{jamb.SectionModulusX,-5:0.000} " +
                           $"{jamb.RadiusOfGyrationX,-5:0.000} " +
                           $"{jamb.MomentOfInertiaY,-5:0.000} " +
                           $"{jamb.SectionModulusY,-5:0.000} " +
                           $"{jamb.RadiusOfGyrationY,-5:0.000} " +
                           $"{jamb.TorsionalConstant,-7:0.00000} " +
                           $"{jamb.WarpingConstant,-6:0.00} " +
                           $"{jamb.PolarRadiusOfGyration,-5:0.00} " +
                           $"{jamb.DistanceToShearCenter,-6:0.00}";

                // Equal depth passes. With MinDepth 8, a Depth of 8.0 is written as data and a
                // Depth of 7.5 is commented out.
                writer.WriteLine(jamb.Depth >= settings.MinDepth ? line : "*" + line);
            }
        }
    }
}
