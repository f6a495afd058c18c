/*
 * Loads the active rows of DS_CABLE.SIZ from a folder into DsCable objects, in file order. It
 * stops at the first line that starts with "stop" in any case and skips blank lines and lines that
 * start with "*". Fields are split so that text in single quotes stays one field even when it
 * contains spaces. Rows with fewer than 12 fields are dropped.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using CaltaNia.Models.Siz;
using static CaltaNia.Models.Siz.SizModel;

namespace CaltaNia.Services.Siz
{
    public class DsCableReader
    {
        protected static string SizName => "DS_CABLE.SIZ";

        public static IEnumerable<DsCable> Read(string folderPath)
        {
            var filePath = Path.Combine(folderPath, SizName);
            var cables = new List<DsCable>();

            using (var reader = new StreamReader(filePath))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.ToLower().StartsWith("stop"))
                        break;

                    if (!line.StartsWith("*") && !string.IsNullOrWhiteSpace(line))
                    {
                        // Split by quotes and spaces, handling quoted strings
                        var parts = Regex.Matches(line, @"'([^']*)'|(\S+)")
                                     .Cast<Match>()
                                     .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value)
                                     .ToArray();

                        if (parts.Length >= 12)
                        {
                            // Text fields are columns 0, 7 and 9, and numbers that fail TryParse
                            // become 0. A quoted token already has its quotes removed by the
                            // pattern, so the Trim calls only strip a stray quote from an
                            // unbalanced token such as 'C. A pair of empty quotes gives an empty
                            // field that still holds its column.
                            var cable = new DsCable
                            {
                                Type = parts[0].Trim('\''),
                                Diameter = double.TryParse(parts[1], out var diam) ? diam : 0,
                                Weight = double.TryParse(parts[2], out var wt) ? wt : 0,
                                TensionAllow = double.TryParse(parts[3], out var tens) ? tens : 0,
                                CableOffset = double.TryParse(parts[4], out var offset) ? offset : 0,
                                CableLap = double.TryParse(parts[5], out var lap) ? lap : 0,
                                BoltExt = double.TryParse(parts[6], out var bolt) ? bolt : 0,
                                CablePart = parts[7].Trim('\''),
                                HardwareWeight = double.TryParse(parts[8], out var hwWt) ? hwWt : 0,
                                HardwarePart = parts[9].Trim('\''),
                                SlotWidth = double.TryParse(parts[10], out var slotW) ? slotW : 0,
                                SlotLength = double.TryParse(parts[11], out var slotL) ? slotL : 0
                            };
                            cables.Add(cable);
                        }
                    }
                }
            }

            return cables;
        }
    }
}
