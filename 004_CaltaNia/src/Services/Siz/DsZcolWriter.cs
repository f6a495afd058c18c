/*
 * Writes DsZcol records to DS_ZCOL.SIZ in a target folder, in the 19-column layout that
 * DsZcolReader expects. The file begins with a dated header of "*" lines naming and giving units
 * for each column; the reader skips all of it. Each record then becomes one row: the quoted name
 * padded to eleven characters, followed by eighteen numbers. A row is commented out with "*" when
 * its depth is below the minimum in DsZcolSettings; area plays no part here.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CaltaNia.Constants;
using CaltaNia.Models.Siz;
using static CaltaNia.Models.Siz.SizModel;

namespace CaltaNia.Services.Siz
{
    public class DsZcolWriter(IEnumerable<DsZcol> zcols) : SizWriterBase<DsZcolSettings>
    {
        /// <summary>
        /// The sequence is enumerated each time Write runs, so a lazy source is re-evaluated for
        /// every file produced.
        /// </summary>
        private readonly IEnumerable<DsZcol> _zcols = zcols;
        public override string SizName => "DS_ZCOL.SIZ";

        public override void Write(string filePath, DsZcolSettings settings)
        {
            var zcolsfile = Path.Combine(filePath, SizName);

            // Opening the StreamWriter from a path overwrites any existing DS_ZCOL.SIZ.
            using var writer = new StreamWriter(zcolsfile);

            // Each header line starts with "*", so none of the header reaches the reader's
            // results.
            writer.WriteLine($"*{DateTime.Now:yyyy-MM-dd}");
            writer.WriteLine("*------------------------------------*");

            writer.WriteLine("*");
            writer.WriteLine("*                                                 FILE: DS_ZCOL.SIZ");
            writer.WriteLine(
                "*=====================================================================================================================");
            writer.WriteLine("*");
            writer.WriteLine(
                "*  Name    Dep    WTp   WBt  Thk   Lip   Rad   Deg Area   Wt    Yb    Ixx   SxTop  SxBot   Rxx  IycT  IycB   Syy   Ryy");
            writer.WriteLine(
                "*           in    in    in    in   in    in    deg  in2  lb/ft  in    in4    in3    in3    in    in4   in4   in3   in");
            writer.WriteLine(
                "*--------- ----- ----- ----- ----- ---- ------ --- ----- ----- ----- ------ ------ ------ ----- ----- ----- ----- -----");

            foreach (var zcol in _zcols)
            {
                // Most fields use three decimals in a minimum width of five, so a depth of 8 is
                // written as "8.000" with no padding. A value like 12.5 becomes "12.500", which is
                // wider than its field and shifts later columns, but the reader splits on
                // whitespace and still parses it. Degree is rounded to a whole number, so 89.6 is
                // written as "90".
                var line = $"'{zcol.Name}'".PadRight(11)
                           + $"{zcol.Depth,-5:0.000} "
                           + $"{zcol.WebThicknessTop,-5:0.000} "
                           + $"{zcol.WebThicknessBottom,-5:0.000} "
                           + $"{zcol.Thickness,-5:0.000} "
                           + $"{zcol.LipSize,-4:0.00} "
                           + $"{zcol.FilletRadius,-6:0.000} "
                           + $"{zcol.Degree,-3:0} "
                           + $"{zcol.CrossSectionalArea,-5:0.000} "
                           + $"{zcol.UnitWeight,-5:0.00} "
                           + $"{zcol.DistanceToCentroidBottom,-5:0.000} "
                           + $"{zcol.MomentOfInertiaX,-6:0.000} "
                           + $"{zcol.SectionModulusTop,-6:0.000} "
                           + $"{zcol.SectionModulusBottom,-6:0.000} "
                           + $"{zcol.RadiusOfGyrationX,-5:0.000} "
                           + $"{zcol.MomentOfInertiaYTop,-5:0.000} "
                           + $"{zcol.MomentOfInertiaYBottom,-5:0.000} "
                           + $"{zcol.SectionModulusY,-5:0.000} "
                           + $"{zcol.RadiusOfGyrationY,-5:0.000}";
                
                // The depth test is inclusive. With MinimumDepthInches 8, a depth of 8.000 is
                // written as a live row and 7.999 gets the "*" prefix, which makes the reader skip
                // it.
                writer.WriteLine(zcol.Depth >= settings.MinimumDepthInches ? line : "*" + line);
            }
        }
    }
}
