using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using CaltaNia.Extensions;
using CaltaNia.Models.Bom;
using CaltaNia.Services.Siz;
using static System.Convert;

namespace CaltaNia.Services.Bom;

/// <summary>
/// Adapts BOM.OUT into its corresponding Domain Model.
/// </summary>
public class BomReader
{
    public const string BomFileName = "BOM.OUT";

    [Obsolete("BomReader is no longer used. Prefer SHIP.INI for part list.")]
    public static void Read(BomSummary summary, FilteredSummary? filteredSummary = null, Config? config = null)
    {
        // The unit flag is set before reading so that filtering can copy it onto each category.
        summary.InputIsMetric = DtMethodReader.ReadIsMetric(summary.JobDirectory);
        Read(Path.Combine(summary.JobDirectory, summary.BomFullFileName(BomFileName)), summary);
        if (config != null)
        {
            // The filtered summary is assumed non-null whenever a config is passed.
            Filter(summary, filteredSummary!, config);
        }
    }
    
    public static void Read(string filename, BomSummary summary)
    {
        if (File.Exists(filename))
        {
            using (var r = new StreamReader(filename))
            {
                Read(r, summary);
            }
        }
        else
        {
            throw new ApplicationException($"MBS file {filename} not found.");
        }
    }

    public static void Read(StreamReader r, BomSummary summary)
    {
        var regExPageNumber = new Regex(@" (?<PageNumber>\d+)\.[A-Z]", RegexOptions.IgnoreCase);
        var regExColor = new Regex(@"(?<Abbreviation>\w{2}) - (?<Name>.+?)\W*$", RegexOptions.IgnoreCase);
        
        // The first line is skipped and the second line is taken as the header.
        r.Skip(1);
        var line = r.ReadLine();
        summary.ParseHeader(line!);
        
        // The header line is also tested for a page marker such as " 12.A", since the loop starts
        // on it.
        for (; line != null; line = r.ReadLine())
        {
            var match = regExPageNumber.Match(line);
            if (match.Success)
            {
                // Beginning of new BomPage
                var pageNumber = ToInt32(match.Groups["PageNumber"].Captures[0].Value);
                
                var page = summary.NewPage(pageNumber);
                
                // Skip subheader lines
                r.Skip(4);

                BomPart? lastPart = null;
                line = r.ReadLine();
                // Part rows run until a line made of dashes; a null line before that would throw.
                for (; // end of assigning parts
                       !line.Repeats('-'); 
                       // next line
                       line = r.ReadLine())
                {
                    if (line.Trim() == "Colors")
                    {
                        r.Skip(1);
                        line = r.ReadLine();
                        // The color map ends at the first blank line; lines that don't match "AB -
                        // Name" are skipped.
                        for (; !string.IsNullOrEmpty(line.Trim()); line = r.ReadLine()) // map of colors
                        {
                            var match2 = regExColor.Match(line);
                            if (match2.Success)
                            {
                                page.AddColor(
                                    match2.Groups["Abbreviation"].Captures[0].Value.Trim(), 
                                    match2.Groups["Name"].Captures[0].Value.Trim()
                                    );
                            }
                        }
                    }
                    if (line.Trim().StartsWith("Web=") && lastPart != null)
                    {
                        lastPart.AddWebPunch(line, summary);
                        line = r.ReadLine();
                        // Continuation punch lines are ones whose first 35 characters are blank or
                        // that begin again with "Web="; a line shorter than 35 characters throws
                        // in Substring.
                        for (; line.Length > 0 && (string.IsNullOrEmpty(line.Substring(0, 35).Trim()) || line.Trim().StartsWith("Web=")); line = r.ReadLine())
                        {
                            lastPart.AddWebPunch(line, summary);
                        }
                    }
                    if (line.Trim().StartsWith("IFlg=") && lastPart != null)
                    {
                        lastPart.AddFlangePunch(line);
                        line = r.ReadLine();
                        for (; line.Length > 0 && (string.IsNullOrEmpty(line.Substring(0, 35).Trim()) || line.Trim().StartsWith("IFlg=")); line = r.ReadLine())
                        {
                            lastPart.AddFlangePunch(line);
                        }
                    }
                    // The line that ended a punch block is still added as a part, so no row is
                    // lost after the inner loops advance; a line of dashes there ends the page.
                    if (line.Repeats('-'))
                    {
                        break;
                    }
                    lastPart = page.AddPart(line);
                }
            }
        }
        r.Close();
    }
    
    /// <summary>
    ///     Internal coupling for build a streamlined report containing totaled counts by categories.
    /// </summary>
    /// <param name="summary"></param>
    /// <param name="filteredSummary"></param>
    /// <param name="config"></param>
    private static void Filter(BomSummary summary, FilteredSummary filteredSummary, Config config)
    {
        var filters = config.Filters;
        foreach(var filter in filters)
        {
            FilteredSummaryCategory? category = null;
            // A filter with no Output still runs the match but totals nothing.
            if (!string.IsNullOrEmpty(filter.Output))
            {
                // Normal filters assign a `Category`
                category = filteredSummary.Categories!.Where(x => x.Category == filter.Output).FirstOrDefault();
                if (category == null)
                {
                    category = new FilteredSummaryCategory()
                    {
                        Category = filter.Output
                    };
                    filteredSummary.Categories!.Add(category);
                }
            }

            var page = summary.Pages.Where(x => x.Name == filter.Page).FirstOrDefault();
            if (page != null)
            {
                // Only filters naming a page are applied, and the page must exist in the summary.
                if (!string.IsNullOrEmpty(filter.Page))
                {
                    var list = page.Parts!
                        .Where(x => MatchAny(x.Description!, filter.Description!) && MatchAny(x.Part!, filter.Part!));
                    if (list.Count() > 0) // matched some rows
                    {
                        if (category != null)
                        {
                            category.IsMetric = summary.InputIsMetric;
                            category.Weight += list.Sum(x => x.Weight);
                            foreach(var row in list ) // totaled into length collector
                            {
                                // Lengths are added row by row with each quantity, while weight
                                // and quantity are summed in bulk.
                                category.AddLength(row.Quantity, row.Length, category.IsMetric);
                            }
                            category.Quantity += list.Sum(x => x.Quantity);  // sum the pieces we're keeping so far
                        }                    
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Returns a bool if a given match for given wildcarded filters. Filters have 3 possible options: 
    /// 1) string literal, such as "IFlg"; 
    /// 2) alternatively listed like "IFlg,Web"; or 
    /// 3) with prefix of "!" to deny matches, "!IFlg".
    /// </summary>
    public static bool MatchAny(string value, string[]? filters)
    {
        if (filters == null)
        {
            return true;
        }
        // A single "!" entry turns the whole list into exclusions, so {"!A","B"} excludes both A
        // and B.
        if (filters.Any(filter => filter.StartsWith("!")))
        {
            // all items are like {"!Finish, Plates",}
            return filters.All(filter => !MatchFilter(value, filter.TrimStart('!')));
        }
        // default to when items are like {"Flange Material, IFlg"}
        return filters.Any(filter => MatchFilter(value, filter));
    }

    private static bool MatchFilter(string value, string filter)
    {
        // A lone "^" matches only null or empty values; "^X" is a prefix test, and anything else
        // is a substring test.
        if (filter == "^") // empty string
        {
            return string.IsNullOrEmpty(value);
        }
        // A "^" prefix that fails still falls through to the substring test on the full filter,
        // "^" included.
        if (filter.StartsWith("^") && value.StartsWith(filter.TrimStart('^')))
        {
            return true;
        }
        if (value.Contains(filter))
        {
            return true;
        }
        return false;
    }
}
