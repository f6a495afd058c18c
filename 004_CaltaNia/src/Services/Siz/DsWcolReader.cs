/*
 * Parses the DS_WCOL.SIZ table in a given folder into DsWcol records, one per data line. Lines are
 * read in file order. A line that begins with "stop", in any letter case, ends the scan. Lines
 * starting with "*" and blank lines are passed over. Every other line is split into tokens, and a
 * line with at least 14 tokens becomes a record: the first token is the size text and the next
 * thirteen are numbers taken by position.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using CaltaNia.Models.Siz;
using static CaltaNia.Models.Siz.SizModel;

namespace CaltaNia.Services.Siz
{
    /// <summary>
    ///   DS_WCOL.SIZ <br />
    ///   Welded Plate I-Beam Sections used as Columns.
    /// </summary>
    public class DsWcolReader
    {
        protected static string SizName => "DS_WCOL.SIZ";

        /// <summary>
        /// The result is a fully built list, so the file is read and closed before the caller
        /// enumerates it; if the file is absent, opening the StreamReader throws.
        /// </summary>
        public static IEnumerable<DsWcol> Read(string folderPath)
        {
            var filePath = Path.Combine(folderPath, SizName);

            List<DsWcol> wcols = [];
            using var reader = new StreamReader(filePath);
            string? line;
            // The "stop" test runs before the comment test. So "STOP" or "stopped" at the start of
            // a line ends the read, while "*stop" is only a comment.
            while ((line = reader.ReadLine()) != null)
            {
                // stop sequence
                if (line.ToLower().StartsWith("stop")) break;
                // skip comments and empty lines
                if (line.StartsWith("*") || string.IsNullOrWhiteSpace(line)) continue;

                // A token is either a single-quoted run, kept without its quotes and with any
                // inner spaces, or any run of non-whitespace; for example "'AB 1' 5.25 12.00"
                // yields "AB 1", "5.25" and "12.00".
                string[] values = [.. Regex.Matches(line, @"'([^']*)'|(\S+)").Cast<Match>().Select(m => m.Groups[1].Success 
                    ? m.Groups[1].Value
                    : m.Groups[2].Value)];
                // Any tokens past the fourteenth are ignored.
                if (values.Length < 14) continue; // Not enough data to parse
                // A numeric cell that double.TryParse rejects is stored as 0 rather than dropping
                // the row, so a bad cell shows up as a zero property.
                var wcol = new DsWcol
                {
                    Size = values[0],
                    Area = double.TryParse(values[1], out var area) ? area : 0,
                    Depth = double.TryParse(values[2], out var depth) ? depth : 0,
                    WebThickness = double.TryParse(values[3], out var webThickness) ? webThickness : 0,
                    FlangeWidth = double.TryParse(values[4], out var flangeWidth) ? flangeWidth : 0,
                    FlangeThickness = double.TryParse(values[5], out var flangeThickness) ? flangeThickness : 0,
                    UnitWeight = double.TryParse(values[6], out var unitWeight) ? unitWeight : 0,
                    RadiusOfGyration = double.TryParse(values[7], out var radiusOfGyration) ? radiusOfGyration : 0,
                    MomentOfInertiaX = double.TryParse(values[8], out var momentOfInertiaX) ? momentOfInertiaX : 0,
                    SectionModulusX = double.TryParse(values[9], out var sectionModulusX) ? sectionModulusX : 0,
                    RadiusOfGyrationX =
                        double.TryParse(values[10], out var radiusOfGyrationX) ? radiusOfGyrationX : 0,
                    MomentOfInertiaY = double.TryParse(values[11], out var momentOfInertiaY) ? momentOfInertiaY : 0,
                    SectionModulusY = double.TryParse(values[12], out var sectionModulusY) ? sectionModulusY : 0,
                    RadiusOfGyrationY =
                        double.TryParse(values[13], out var radiusOfGyrationY) ? radiusOfGyrationY : 0
                };
                wcols.Add(wcol);
            }

            return wcols;
        }
    }
}
