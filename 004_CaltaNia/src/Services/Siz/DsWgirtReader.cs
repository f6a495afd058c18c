/*
 * Reads DS_WGIRT.SIZ from a given folder and returns one DsWgirt per qualifying data line.
 * Scanning stops at a line starting with "stop", compared case-insensitively, and skips "*"
 * comment lines and blank lines. Each other line is split into quoted or whitespace-delimited
 * tokens. A line needs at least 14 tokens; the first becomes the size and the following thirteen
 * fill numeric properties in fixed order.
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
    ///   DS_WGIRT.SIZ <br />
    ///   Welded Plate I-Beam Sections used as Girts.
    /// </summary>
    public class DsWgirtReader
    {
        protected static string SizName => "DS_WGIRT.SIZ";

        /// <summary>
        /// All matching lines are gathered into a list before returning, and the file is closed
        /// when the method exits. Opening a file that does not exist throws.
        /// </summary>
        public static IEnumerable<DsWgirt> Read(string folderPath)
        {
            var filePath = Path.Combine(folderPath, SizName);

            List<DsWgirt> wgirts = [];
            using var reader = new StreamReader(filePath);
            string? line;
            // Because the "stop" check comes first, a data line beginning with "stop" in any case
            // ends the read, but "*STOP" is skipped as a comment.
            while ((line = reader.ReadLine()) != null)
            {
                // stop sequence
                if (line.ToLower().StartsWith("stop")) break;
                // skip comments and empty lines
                if (line.StartsWith("*") || string.IsNullOrWhiteSpace(line)) continue;

                // Single-quoted text becomes one token without its quotes, spaces included, so
                // "'AB 1' 5.25" yields "AB 1" and "5.25"; any other run of non-space characters is
                // a token of its own.
                string[] values = [.. Regex.Matches(line, @"'([^']*)'|(\S+)").Cast<Match>().Select(m => m.Groups[1].Success 
                        ? m.Groups[1].Value
                        : m.Groups[2].Value)];
                // Extra tokens beyond the first 14 are accepted and ignored.
                if (values.Length < 14) continue; // Not enough data to parse
                // A value that double.TryParse rejects is stored as 0, so the row is kept with a
                // zero in that property.
                var wcol = new DsWgirt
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
                wgirts.Add(wcol);
            }

            return wgirts;
        }
    }
}
