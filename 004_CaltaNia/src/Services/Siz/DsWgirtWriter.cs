/*
 * Writes DsWgirt records to DS_WGIRT.SIZ in a target folder as a fixed-width table that
 * DsWgirtReader can read back. The file opens with a dated header of "*" lines describing the
 * member ID and column units, and all of it is skipped on reading. Each record follows as one row:
 * a quoted size padded to ten characters, then thirteen numbers in the reader's order. Rows that
 * miss either the depth or the area minimum from DsWgirtSettings are prefixed with "*", so they
 * remain in the file but are not read back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CaltaNia.Constants;
using CaltaNia.Models.Siz;
using static CaltaNia.Models.Siz.SizModel;

namespace CaltaNia.Services.Siz
{
    public class DsWgirtWriter(IEnumerable<DsWgirt> wgirts) : SizWriterBase<DsWgirtSettings>
    {
        /// <summary>
        /// Enumeration happens inside Write, and again on every call, so a deferred query is
        /// evaluated once per file written.
        /// </summary>
        private readonly IEnumerable<DsWgirt> _wgirts = wgirts;
        public override string SizName => "DS_WGIRT.SIZ";

        public override void Write(string filePath, DsWgirtSettings settings)
        {
            var wgirtsfile = Path.Combine(filePath, SizName);

            // Constructing the StreamWriter from a path truncates and overwrites any existing
            // DS_WGIRT.SIZ in the folder.
            using var writer = new StreamWriter(wgirtsfile);

            // The date line and all the header lines after it begin with "*", so the reader
            // discards the header.
            writer.WriteLine($"*{DateTime.Now:yyyy-MM-dd}");
            writer.WriteLine($"*------------------------------------*");

            writer.WriteLine("*");
            writer.WriteLine("*                                        DS_WGIRT.SIZ");
            writer.WriteLine("*                           Welded Plate I-Beam Sections used as Girts");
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
                "*  Size    Area   Dep   W-Thk  F-W   F-Thk   Uwt     Rt      Ix     Sx     Rx     Iy     Sy    Ry");
            writer.WriteLine(
                "*           in2   in.    in.   in.   in.     lb/ft   in.     in4    in3    in.    in4    in3   in.");
            writer.WriteLine(
                "*-------- ----- ------  ------ ----  ------  -----  -----  ------- ------ -----  -----  ----- -----");

            foreach (var wgirt in _wgirts)
            {
                // The size field is padded to ten characters. "AB12" in quotes is six characters,
                // so four spaces follow it. Each numeric field is a left-aligned minimum width
                // plus one space, so a value wider than its field is written whole and moves the
                // later columns right; the whitespace-based reader still parses it. Values are
                // rounded to the shown decimals, so the web thickness field turns 0.1345 into
                // 0.135.
                var line = $"'{wgirt.Size}'".PadRight(10)
                           + $"{wgirt.Area,-5:0.00} "
                           + $"{wgirt.Depth,-7:0.00} "
                           + $"{wgirt.WebThickness,-6:0.000} "
                           + $"{wgirt.FlangeWidth,-5:0.00} "
                           + $"{wgirt.FlangeThickness,-7:0.000} "
                           + $"{wgirt.UnitWeight,-6:0.0} "
                           + $"{wgirt.RadiusOfGyration,-6:0.00} "
                           + $"{wgirt.MomentOfInertiaX,-7:0.0} "
                           + $"{wgirt.SectionModulusX,-6:0.0} "
                           + $"{wgirt.RadiusOfGyrationX,-6:0.00} "
                           + $"{wgirt.MomentOfInertiaY,-6:0.0} "
                           + $"{wgirt.SectionModulusY,-5:0.0} "
                           + $"{wgirt.RadiusOfGyrationY,-5:0.00}";

                // Both limits are inclusive and both must hold. With MinimumDepthInches 8, a depth
                // of 8.00 is written as a live row and 7.99 is commented out.
                if (wgirt.Depth >= settings.MinimumDepthInches && wgirt.Area >= settings.MinimumAreaInchesSquared)
                {
                    writer.WriteLine(line);
                }
                else
                {
                    // The leading "*" turns the row into a comment, so the reader skips it.
                    writer.WriteLine("*" + line);
                }
            }
        }
    }
}
