/*
 * Loads section-property rows from DS_DCOL.SIZ in a given folder into DsDcol objects, in file
 * order. Each data line is split so that a single-quoted name may contain spaces. The first 18
 * tokens then fill the name and 17 numeric properties by position. Lines starting with an
 * asterisk, blank lines and everything from the first "stop" line on are skipped, which drops rows
 * that DsDcolWriter commented out.
 */
using System.Text.RegularExpressions;
using CaltaNia.Models.Siz;
using static CaltaNia.Models.Siz.SizModel;

namespace CaltaNia.Services.Siz;

public class DsDcolReader
{
    /// <summary>
    /// Has to equal DsDcolWriter.SizName for the two classes to use the same file.
    /// </summary>
    protected static string SizName => "DS_DCOL.SIZ";

    public static IEnumerable<DsDcol> Read(string folderPath)
    {
        string filePath = Path.Combine(folderPath, SizName);

        var dsCcols = new List<DsDcol>();

        // StreamReader throws when the file or folder is absent, and the exception is not caught
        // here.
        using var reader = new StreamReader(filePath);
        string? line;

        // Stops at end of file or at the first line beginning with "stop" in any letter case;
        // leading spaces before the word prevent a match.
        while ((line = reader.ReadLine()) != null)
        {
            // Check if the line starts with the term "stop" (case-insensitive)
            if (line.ToLower().StartsWith("stop"))
            {
                break; // Stop reading the rest of the file
            }

            if (line.StartsWith("*") || string.IsNullOrWhiteSpace(line)) continue;
          
            // Each token is either a quoted run, taken without its quotes, or a run of
            // non-whitespace characters, so "'N 2' 7.25 2.50" gives ["N 2", "7.25", "2.50"].
            var parts = Regex
                .Matches(line, @"'([^']*)'|(\S+)")
                .Cast<Match>()
                .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value)
                .ToArray();

            if (parts.Length < 18) continue; // Ensure valid line format
            {
                // Tokens are parsed in the current culture, and any that fail to parse become 0,
                // so a damaged column still yields a row rather than an error.
                var dCol = new DsDcol
                {
                    Name = parts[0],
                    Depth = double.TryParse(parts[1], out var dep) ? dep : 0,
                    Width = double.TryParse(parts[2], out var w) ? w : 0,
                    Thickness = double.TryParse(parts[3],  out var thk) ? thk : 0,
                    LipSize = double.TryParse(parts[4], out var l) ? l : 0,
                    FilletRadius = double.TryParse(parts[5], out var r) ? r : 0,
                    CrossSectionalArea = double.TryParse(parts[6], out var area) ? area : 0,
                    UnitWeight = double.TryParse(parts[7], out var wt) ? wt : 0,
                    MomentOfInertiaX = double.TryParse(parts[8], out var ixx) ? ixx : 0,
                    SectionModulusX = double.TryParse(parts[9], out var sxx) ? sxx : 0,
                    RadiusOfGyrationX = double.TryParse(parts[10], out var rxx) ? rxx : 0,
                    MomentOfInertiaY = double.TryParse(parts[11], out var iyy) ? iyy : 0,
                    SectionModulusY = double.TryParse(parts[12], out var syy) ? syy : 0,
                    RadiusOfGyrationY = double.TryParse(parts[13], out var ryy) ? ryy : 0,
                    TorsionalConstant = double.TryParse(parts[14], out var j) ? j : 0,
                    WarpingConstant = double.TryParse(parts[15], out var cw) ? cw : 0,
                    PolarRadiusOfGyration = double.TryParse(parts[16], out var ro) ? ro : 0,
                    DistanceToShearCenter = double.TryParse(parts[17], out var xo) ? xo : 0
                };

                dsCcols.Add(dCol);
            }
        }

        return dsCcols;
    }
}
