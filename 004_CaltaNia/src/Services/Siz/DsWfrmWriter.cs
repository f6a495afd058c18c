/*
 * Writes DsWfrm records to DS_WFRM.SIZ in a target folder, in the fixed-width layout that
 * DsWfrmReader parses. First comes a dated header of "*" lines that describes the member ID format
 * and column units; the reader ignores all of it. Each record then produces one row: a quoted size
 * padded to eleven characters, followed by thirteen formatted numbers. A row is commented out with
 * "*" unless both its depth and its area meet the minimums in DsWfrmSettings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CaltaNia.Constants;
using CaltaNia.Models.Siz;
using static CaltaNia.Models.Siz.SizModel;

namespace CaltaNia.Services.Siz
{
    public class DsWfrmWriter(IEnumerable<DsWfrm> wfrms) : SizWriterBase<DsWfrmSettings>
    {
        /// <summary>
        /// The source is enumerated only inside Write, and again on each call, so changes to a lazy
        /// source show up in the next file written.
        /// </summary>
        private readonly IEnumerable<DsWfrm> _wfrms = wfrms;
        public override string SizName => "DS_WFRM.SIZ";

        public override void Write(string filePath, DsWfrmSettings settings)
        {
            var wfrmsfile = Path.Combine(filePath, SizName);

            // Creating the StreamWriter from a path overwrites any existing DS_WFRM.SIZ in that
            // folder.
            using var writer = new StreamWriter(wfrmsfile);

            // Every header line starts with "*", so reading the file back skips the header.
            writer.WriteLine($"*{DateTime.Now:yyyy-MM-dd}");
            writer.WriteLine($"*------------------------------------*");

            writer.WriteLine("*");
            writer.WriteLine("*                                          DS_WFRM.SIZ");
            writer.WriteLine("*                   Welded Plate I-Beam Sections used as Interior Frame Columns");
            writer.WriteLine(
                "*==================================================================================================");
            writer.WriteLine("*  MEMBER ID, format is 'WAABCD' where ");
            writer.WriteLine("*  W = member type (W = Welded),  ");
            writer.WriteLine(
                "*  AA = total member depth in inches (Example: an 8\" member = 08 & a 10\" member = 10)");
            writer.WriteLine(
                "*  B = flange width in inches (5 = 5\", 6 = 6\", 8 = 8\", 0 = 10\", 2 = 12\")");
            writer.WriteLine(
                "*  C = flange thickness in 1/16 inch units (4 = 1/4\", 6 = 3/8\", 8 = 1/2\")");
            writer.WriteLine(
                "*  D = web thickness in 1/16 inch units (3 = 3/16\", 4 = 1/4\", 6 = 3/8\")");
            writer.WriteLine("*");
            writer.WriteLine("*                 Web                ");
            writer.WriteLine(
                "*  Part    Area   Dep    W-Thk   F-W   F-Thk   Uwt     Rt      Ix     Sx     Rx     Iy     Sy    Ry");
            writer.WriteLine(
                "*           in2   in.    in.     in.    in.    lb/ft   in.     in4    in3    in.    in4    in3   in.");
            writer.WriteLine(
                "*--------  ----- ------  ------  ----  ------  -----  -----  ------- ------ -----  -----  ----- -----");

            foreach (var wfrm in _wfrms)
            {
                // The size is quoted so the reader keeps it as one token even if it contains
                // spaces. "AB12" becomes "'AB12'" plus five spaces to reach eleven characters. The
                // numeric widths are minimums: a longer value is written in full and shifts the
                // columns after it. Rounding to the shown decimals means 0.1345 is written as
                // 0.135 for a three-decimal field.
                var line = $"'{wfrm.Size}'".PadRight(11)
                           + $"{wfrm.Area,-5:0.00} "
                           + $"{wfrm.Depth,-7:0.00} "
                           + $"{wfrm.WebThickness,-7:0.000} "
                           + $"{wfrm.FlangeWidth,-5:0.00} "
                           + $"{wfrm.FlangeThickness,-7:0.000} "
                           + $"{wfrm.UnitWeight,-6:0.0} "
                           + $"{wfrm.RadiusOfGyration,-6:0.00} "
                           + $"{wfrm.MomentOfInertiaX,-7:0.0} "
                           + $"{wfrm.SectionModulusX,-6:0.0} "
                           + $"{wfrm.RadiusOfGyrationX,-6:0.00} "
                           + $"{wfrm.MomentOfInertiaY,-6:0.0} "
                           + $"{wfrm.SectionModulusY,-5:0.0} "
                           + $"{wfrm.RadiusOfGyrationY,-5:0.00}";

                // Both comparisons are inclusive and both must pass. With MinimumAreaInchesSquared
                // 4, an area of 3.99 is commented out even when the depth qualifies.
                if (wfrm.Depth >= settings.MinimumDepthInches && wfrm.Area >= settings.MinimumAreaInchesSquared)
                {
                    writer.WriteLine(line);
                }
                else
                {
                    // The "*" prefix keeps the row in the file for reference, but the reader
                    // treats it as a comment and returns no record for it.
                    writer.WriteLine("*" + line);
                }
            }
        }
    }
}
