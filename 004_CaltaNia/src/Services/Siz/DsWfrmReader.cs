/*
 * Loads DsWfrm records from the DS_WFRM.SIZ table in a given folder. The file is read line by line
 * until a line starting with "stop", in any letter case, and "*" comment lines and blank lines are
 * ignored. Each remaining line is tokenized, with quoted text kept as one token. Lines with at
 * least 14 tokens map positionally onto the size text and thirteen numeric properties.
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
    ///   DS_WFRM.SIZ <br />
    ///   Welded Plate I-Beam Sections used as Interior Frame Columns.
    /// </summary>
    public class DsWfrmReader
    {
        protected static string SizName => "DS_WFRM.SIZ";

        /// <summary>
        /// Reading is eager: all records are collected into a list and the reader is disposed
        /// before returning. A missing file makes the StreamReader constructor throw.
        /// </summary>
        public static IEnumerable<DsWfrm> Read(string folderPath)
        {
            var filePath = Path.Combine(folderPath, SizName);

            List<DsWfrm> wfrms = [];
            using var reader = new StreamReader(filePath);
            string? line;
            // Checking for "stop" before checking for "*" means a line like "Stop here" ends the
            // read, while "*stop" is treated only as a comment.
            while ((line = reader.ReadLine()) != null)
            {
                // stop sequence
                if (line.ToLower().StartsWith("stop")) break;
                // skip comments and empty lines
                if (line.StartsWith("*") || string.IsNullOrWhiteSpace(line)) continue;

                // Quoted text keeps its inner spaces but loses its quotes, so "'X 1'  4.10" gives
                // the two tokens "X 1" and "4.10"; unquoted tokens end at any whitespace.
                string[] values = [.. Regex.Matches(line, @"'([^']*)'|(\S+)").Cast<Match>().Select(m => m.Groups[1].Success 
                    ? m.Groups[1].Value
                    : m.Groups[2].Value)];
                // A line with more than 14 tokens is still accepted, and the extras are ignored.
                if (values.Length < 14) continue; // Not enough data to parse
                // Each number that double.TryParse cannot read becomes 0, so a malformed cell
                // yields a zero property instead of a skipped row.
                var wcol = new DsWfrm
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
                wfrms.Add(wcol);
            }

            return wfrms;
        }
    }
}
