/*
 * Loads DsZgirt records from the DS_ZGIRT.SIZ table in a given folder. The file is read line by
 * line until a line beginning with "stop", compared without regard to case. Lines starting with
 * "*" and blank lines are ignored. The rest are tokenized, with single-quoted text kept as one
 * token. Lines with 19 or more tokens map by position onto the name and eighteen numeric section
 * properties.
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
    ///   DS_ZGIRT.SIZ <br />
    ///   Zee Sections used as Girts.
    /// </summary>
    public class DsZgirtReader
    {
        protected static string SizName => "DS_ZGIRT.SIZ";

        /// <summary>
        /// Records are collected into a list, so the file is fully read and closed before the
        /// method returns. A nonexistent file throws from the StreamReader constructor.
        /// </summary>
        public static IEnumerable<DsZgirt> Read(string folderPath)
        {
            var filePath = Path.Combine(folderPath, SizName);

            List<DsZgirt> zgirts = [];
            using var reader = new StreamReader(filePath);
            string? line;
            // Since "stop" is tested before "*", a line such as "STOP" ends reading, whereas
            // "*stop" counts as a comment and reading continues.
            while ((line = reader.ReadLine()) != null)
            {
                // stop sequence
                if (line.ToLower().StartsWith("stop")) break;
                // skip comments and empty lines
                if (line.StartsWith("*") || string.IsNullOrWhiteSpace(line)) continue;

                // A quoted token is returned without its quotes and may contain spaces, so "'Z A'
                // 8.000" yields "Z A" and "8.000"; everything else splits on whitespace.
                string[] values = [.. Regex.Matches(line, @"'([^']*)'|(\S+)").Cast<Match>().Select(m => m.Groups[1].Success 
                    ? m.Groups[1].Value
                    : m.Groups[2].Value)];
                // Zee lines must carry 19 tokens. Anything shorter is skipped without error, and
                // extra trailing tokens are ignored.
                if (values.Length < 19) continue; // Not enough data to parse
                // double.TryParse failures fall back to 0 field by field, so one unreadable cell
                // leaves a zero in that property but still adds the record. Degree is read as a
                // double even though the writer writes it as a whole number.
                var zgirt = new DsZgirt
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
                // Each accepted line adds exactly one record, and file order is preserved in the
                // returned list.
                zgirts.Add(zgirt);
            }

            return zgirts;
        }
    }
}
