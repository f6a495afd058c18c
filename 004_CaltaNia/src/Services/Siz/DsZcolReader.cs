/*
 * Reads the DS_ZCOL.SIZ table from a given folder into DsZcol records. Lines are read in order
 * until one starts with "stop", in any letter case. Comment lines beginning with "*" and blank
 * lines are skipped. Each remaining line is broken into tokens, quoted text counting as one token.
 * A line with at least 19 tokens becomes a record: the first token is the name and the next
 * eighteen are numbers assigned by position, from depth through the y-axis radius of gyration.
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
    ///   DS_ZCOL.SIZ <br />
    ///   Zee Sections used as Columns.
    /// </summary>
    public class DsZcolReader
    {
        protected static string SizName => "DS_ZCOL.SIZ";

        /// <summary>
        /// The whole file is read into a list before returning, and the reader is disposed on exit.
        /// A missing file surfaces as an exception from the StreamReader constructor.
        /// </summary>
        public static IEnumerable<DsZcol> Read(string folderPath)
        {
            var filePath = Path.Combine(folderPath, SizName);

            List<DsZcol> zcols = [];
            using var reader = new StreamReader(filePath);
            string? line;
            // The "stop" check precedes the comment check. So a line starting with "Stop" ends the
            // read, while "*stop" is only skipped.
            while ((line = reader.ReadLine()) != null)
            {
                // stop sequence
                if (line.ToLower().StartsWith("stop")) break;
                // skip comments and empty lines
                if (line.StartsWith("*") || string.IsNullOrWhiteSpace(line)) continue;

                // The pattern tries a quoted run first, returning its inside without quotes, and
                // otherwise takes a run of non-whitespace. For example, "'Z A' 8.000 0.060" gives
                // "Z A", "8.000" and "0.060".
                string[] values = [.. Regex.Matches(line, @"'([^']*)'|(\S+)").Cast<Match>().Select(m => m.Groups[1].Success 
                    ? m.Groups[1].Value
                    : m.Groups[2].Value)];
                // Zee rows need 19 tokens, more than the 14 of the welded tables; shorter lines
                // are dropped, and tokens after the nineteenth are ignored.
                if (values.Length < 19) continue; // Not enough data to parse
                // Every numeric cell falls back to 0 when double.TryParse fails, so a bad value
                // zeroes that property but keeps the record. Degree is parsed as a double even
                // though the writer emits it without decimals.
                var zcol = new DsZcol
                {
                    Name = values[0],
                    Depth = double.TryParse(values[1], out var depth) ? depth : 0,
                    WebThicknessTop = double.TryParse(values[2], out var webThicknessTop) ? webThicknessTop : 0,
                    WebThicknessBottom =
                        double.TryParse(values[3], out var webThicknessBottom) ? webThicknessBottom : 0,
                    Thickness = double.TryParse(values[4], out var thickness) ? thickness : 0,
                    LipSize = double.TryParse(values[5], out var lipSize) ? lipSize : 0,
                    FilletRadius = double.TryParse(values[6], out var filletRadius) ? filletRadius : 0,
                    Degree = double.TryParse(values[7], out var degree) ? degree : 0,
                    CrossSectionalArea =
                        double.TryParse(values[8], out var crossSectionalArea) ? crossSectionalArea : 0,
                    UnitWeight = double.TryParse(values[9], out var unitWeight) ? unitWeight : 0,
                    DistanceToCentroidBottom =
                        double.TryParse(values[10], out var distanceToCentroidBottom)
                            ? distanceToCentroidBottom
                            : 0,
                    MomentOfInertiaX =
                        double.TryParse(values[11], out var momentOfInertiaX) ? momentOfInertiaX : 0,
                    SectionModulusTop =
                        double.TryParse(values[12], out var sectionModulusTop) ? sectionModulusTop : 0,
                    SectionModulusBottom =
                        double.TryParse(values[13], out var sectionModulusBottom) ? sectionModulusBottom : 0,
                    RadiusOfGyrationX =
                        double.TryParse(values[14], out var radiusOfGyrationX) ? radiusOfGyrationX : 0,
                    MomentOfInertiaYTop =
                        double.TryParse(values[15], out var momentOfInertiaYTop) ? momentOfInertiaYTop : 0,
                    MomentOfInertiaYBottom =
                        double.TryParse(values[16], out var momentOfInertiaYBottom) ? momentOfInertiaYBottom : 0,
                    SectionModulusY = double.TryParse(values[17], out var sectionModulusY) ? sectionModulusY : 0,
                    RadiusOfGyrationY =
                        double.TryParse(values[18], out var radiusOfGyrationY) ? radiusOfGyrationY : 0
                };
                // Only lines that passed the token count reach this point, so the list holds one
                // record per accepted line, in file order.
                zcols.Add(zcol);
            }

            return zcols;
        }
    }
}
