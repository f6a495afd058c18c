/*
 * Writes DsZgirt records to DS_ZGIRT.SIZ in a target folder, using the same 19-column layout that
 * DsZgirtReader parses. First comes a dated header of "*" comment lines with column names and
 * units, which the reader ignores. Each record becomes one row: a quoted name padded to eleven
 * characters, then eighteen formatted numbers. Only depth is checked against DsZgirtSettings; a
 * row below the minimum is written with a leading "*" so it is not read back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CaltaNia.Constants;
using CaltaNia.Models.Siz;
using static CaltaNia.Models.Siz.SizModel;

namespace CaltaNia.Services.Siz
{
    public class DsZgirtWriter(IEnumerable<DsZgirt> zgirts) : SizWriterBase<DsZgirtSettings>
    {
        /// <summary>
        /// The source is enumerated inside Write, once per call, so a deferred sequence is
        /// recomputed each time a file is written.
        /// </summary>
        private readonly IEnumerable<DsZgirt> _zgirts = zgirts;
        public override string SizName => "DS_ZGIRT.SIZ";

        public override void Write(string filePath, DsZgirtSettings settings)
        {
            var zgirtsfile = Path.Combine(filePath, SizName);

            // The StreamWriter created from a path replaces any existing DS_ZGIRT.SIZ instead of
            // appending to it.
            using var writer = new StreamWriter(zgirtsfile);

            // The date and every header line that follows begin with "*", so the reader treats the
            // header as comments.
            writer.WriteLine($"*{DateTime.Now:yyyy-MM-dd}");
            writer.WriteLine("*------------------------------------*");

            writer.WriteLine("*");
            writer.WriteLine("*                                                 FILE: DS_ZGIRT.SIZ");
            writer.WriteLine(
                "*=====================================================================================================================");
            writer.WriteLine("*");
            writer.WriteLine(
                "*  Name    Dep    WTp   WBt  Thk   Lip   Rad   Deg Area   Wt    Yb    Ixx   SxTop  SxBot   Rxx  IycT  IycB   Syy   Ryy");
            writer.WriteLine(
                "*           in    in    in    in   in    in    deg  in2  lb/ft  in    in4    in3    in3    in    in4   in4   in3   in");
            writer.WriteLine(
                "*--------- ----- ----- ----- ----- ---- ------ --- ----- ----- ----- ------ ------ ------ ----- ----- ----- ----- -----");

            foreach (var zgirt in _zgirts)
            {
                // Field widths are left-aligned minimums. A thickness of 0.06 is written as
                // "0.060", exactly five characters, while 10.25 in a three-decimal field becomes
                // "10.250" and pushes later columns right without breaking the whitespace-based
                // reader. Degree uses a whole-number format, so 89.6 is written as "90".
                var line = $"'{zgirt.Name}'".PadRight(11)
                           + $"{zgirt.Depth,-5:0.000} "
                           + $"{zgirt.WebThicknessTop,-5:0.000} "
                           + $"{zgirt.WebThicknessBottom,-5:0.000} "
                           + $"{zgirt.Thickness,-5:0.000} "
                           + $"{zgirt.LipSize,-4:0.00} "
                           + $"{zgirt.FilletRadius,-6:0.000} "
                           + $"{zgirt.Degree,-3:0} "
                           + $"{zgirt.CrossSectionalArea,-5:0.000} "
                           + $"{zgirt.UnitWeight,-5:0.00} "
                           + $"{zgirt.DistanceToCentroidBottom,-5:0.000} "
                           + $"{zgirt.MomentOfInertiaX,-6:0.000} "
                           + $"{zgirt.SectionModulusTop,-6:0.000} "
                           + $"{zgirt.SectionModulusBottom,-6:0.000} "
                           + $"{zgirt.RadiusOfGyrationX,-5:0.000} "
                           + $"{zgirt.MomentOfInertiaYTop,-5:0.000} "
                           + $"{zgirt.MomentOfInertiaYBottom,-5:0.000} "
                           + $"{zgirt.SectionModulusY,-5:0.000} "
                           + $"{zgirt.RadiusOfGyrationY,-5:0.000}";
                
                // The comparison is inclusive. With MinimumDepthInches 8, a depth of exactly 8.000
                // stays live and 7.999 is prefixed with "*", so the reader omits it.
                writer.WriteLine(zgirt.Depth >= settings.MinimumDepthInches ? line : "*" + line);
            }
        }
    }
}
