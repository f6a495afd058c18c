/*
 * Loads the rows of DS_ANGLE.SIZ from a given folder into DsAngles objects, one per active data
 * row, in file order. Reading ends at the first line that begins with "stop" in any letter case.
 * Lines starting with "*" are passed over, so rows that the writer in this namespace commented out
 * never come back. Each kept row must hold at least 19 space-separated fields, and any extra
 * fields are ignored.
 */
using System.Collections.Generic;
using System.IO;
using CaltaNia.Models.Siz;
using static CaltaNia.Models.Siz.SizModel;

namespace CaltaNia.Services.Siz
{
    public class DsAngleReader
    {
        protected static string SizName => "DS_ANGLE.SIZ";

        /// <summary>
        /// The StreamReader constructor throws if the file does not exist, so the caller gets an
        /// exception rather than an empty list.
        /// </summary>
        public static IEnumerable<DsAngles> Read(string folderPath)
        {
            var filePath = Path.Combine(folderPath, SizName);
            var angles = new List<DsAngles>();

            using (var reader = new StreamReader(filePath))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.ToLower().StartsWith("stop"))
                        break;

                    if (!line.StartsWith("*") && !string.IsNullOrWhiteSpace(line))
                    {
                        // Only the space character separates fields, and runs of spaces count as
                        // one. A Part name therefore cannot contain a space, and a tab does not
                        // split fields.
                        var parts = line.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
                        // Rows with fewer than 19 fields are dropped without notice.
                        if (parts.Length >= 19)
                        {
                            // Any number that fails TryParse, which uses the current culture,
                            // becomes 0 and the row is still kept. For example, a Thickness field
                            // of "x" gives Thickness 0.
                            var angle = new DsAngles
                            {
                                Type = parts[0],
                                Part = parts[1],
                                Width1 = double.TryParse(parts[2], out var w1) ? w1 : 0,
                                Width2 = double.TryParse(parts[3], out var w2) ? w2 : 0,
                                Thickness = double.TryParse(parts[4], out var t) ? t : 0,
                                FilletRadius = double.TryParse(parts[5], out var k) ? k : 0,
                                Weight = double.TryParse(parts[6], out var wt) ? wt : 0,
                                Area = double.TryParse(parts[7], out var area) ? area : 0,
                                MomentOfInertiaX = double.TryParse(parts[8], out var ixx) ? ixx : 0,
                                SectionModulusX = double.TryParse(parts[9], out var sxx) ? sxx : 0,
                                RadiusOfGyrationX = double.TryParse(parts[10], out var rxx) ? rxx : 0,
                                DistanceToCentroidY = double.TryParse(parts[11], out var y) ? y : 0,
                                MomentOfInertiaY = double.TryParse(parts[12], out var iyy) ? iyy : 0,
                                SectionModulusY = double.TryParse(parts[13], out var syy) ? syy : 0,
                                RadiusOfGyrationY = double.TryParse(parts[14], out var ryy) ? ryy : 0,
                                DistanceToCentroidX = double.TryParse(parts[15], out var x) ? x : 0,
                                RadiusOfGyrationZ = double.TryParse(parts[16], out var rzz) ? rzz : 0,
                                Tangent = double.TryParse(parts[17], out var tan) ? tan : 0,
                                SteelYield = double.TryParse(parts[18], out var yield) ? yield : 0
                            };
                            angles.Add(angle);
                        }
                    }
                }
            }

            return angles;
        }
    }
}
