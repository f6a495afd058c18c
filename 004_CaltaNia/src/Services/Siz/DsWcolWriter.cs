/*
 * Writes DsWcol records to DS_WCOL.SIZ in a target folder as a fixed-width table that DsWcolReader
 * can parse back. A header comes first, made of "*" lines that start with the current date, and
 * the reader skips all of it. Each record then becomes one row: a quoted size followed by thirteen
 * numbers in the reader's column order. Rows whose depth or area fall below the settings' minimums
 * are written with a leading "*", so they stay visible in the file but are dropped when it is read
 * again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CaltaNia.Constants;
using CaltaNia.Models.Siz;
using static CaltaNia.Models.Siz.SizModel;

namespace CaltaNia.Services.Siz
{
    public class DsWcolWriter(IEnumerable<DsWcol> wcols) : SizWriterBase<DsWcolSettings>
    {
        /// <summary>
        /// The sequence is enumerated when Write runs, and again on each later call, so a lazily
        /// built source is re-evaluated every time.
        /// </summary>
        private readonly IEnumerable<DsWcol> _wcols = wcols;
        public override string SizName => "DS_WCOL.SIZ";

        public override void Write(string filePath, DsWcolSettings settings)
        {
            var wcolsfile = Path.Combine(filePath, SizName);

            // Opening the StreamWriter on a path replaces any existing file of that name instead
            // of appending to it.
            using var writer = new StreamWriter(wcolsfile);

            // Like every header line below it, the date line begins with "*", which keeps the
            // whole header out of the reader's results.
            writer.WriteLine($"*{DateTime.Now:yyyy-MM-dd}");
            writer.WriteLine("*------------------------------------*");
            writer.WriteLine("*");
            writer.WriteLine("*                     FILE:  DS_WCOL.SIZ");
            writer.WriteLine("*                                                   7-21-96 REVISED 11/27/01");
            writer.WriteLine("*  Welded Plate I-Beam Sections used as Endwall Columns or Rafters.");
            writer.WriteLine("*");
            writer.WriteLine("*  COLUMN 1: MEMBER ID, format is 'WABCD' or 'WAABCD' where ");
            writer.WriteLine("*  W = member type (welded) ,  A or AA = member depth in inches");
            writer.WriteLine("*  B = flange width in inches (0 = 10\", 2 = 12\")");
            writer.WriteLine("*  C = flange thickness in 1/16 inch units");
            writer.WriteLine(
                "*  D = web thickness (1 = 10 ga. or 0.1345\", 2 = 8 ga. or 0.1640\", 3 = 3/16\")");
            writer.WriteLine("*");
            writer.WriteLine("*              Web              ");
            writer.WriteLine(
                "*  Part    Area  Dep     W-Thk   F-W   F-Thk    Uwt    Rt     Ix      Sx      Rx     Iy     Sy      Ry");
            writer.WriteLine(
                "*          in2   in.     in.      in.    in.   lb/ft   in.    in4     in3     in.    in4    in3     in.");
            writer.WriteLine(
                "*--------  ----- ------  ------  ----  ------  -----  ----- -------  ------  ----- ------- ------  -----");

            foreach (var wcol in _wcols)
            {
                // Field widths are left-aligned minimums. An Area of 5.25 becomes "5.25" padded to
                // five characters plus a separator space, while 123.45 is kept whole and pushes
                // later columns right. The reader splits on whitespace, so such shifts still
                // parse. Values are rounded to the shown decimals, so 5.257 is written as 5.26 and
                // reads back as 5.26.
                var line = $"'{wcol.Size}'".PadRight(11)
                           + $"{wcol.Area,-5:0.00} "
                           + $"{wcol.Depth,-7:0.00} "
                           + $"{wcol.WebThickness,-7:0.000} "
                           + $"{wcol.FlangeWidth,-5:0.00} "
                           + $"{wcol.FlangeThickness,-7:0.000} "
                           + $"{wcol.UnitWeight,-6:0.0} "
                           + $"{wcol.RadiusOfGyration,-5:0.00} "
                           + $"{wcol.MomentOfInertiaX,-8:0.0} "
                           + $"{wcol.SectionModulusX,-7:0.0} "
                           + $"{wcol.RadiusOfGyrationX,-5:0.00} "
                           + $"{wcol.MomentOfInertiaY,-7:0.0} "
                           + $"{wcol.SectionModulusY,-7:0.0} "
                           + $"{wcol.RadiusOfGyrationY,-5:0.00}";

                // Both limits are inclusive. With MinimumDepthInches 12, a depth of 12.00 is
                // written as a live row and 11.99 is commented out; the area check works the same
                // way.
                if (wcol.Depth >= settings.MinimumDepthInches && wcol.Area >= settings.MinimumAreaInchesSquared)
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
}
