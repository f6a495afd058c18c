using CaltaNia.Services;
using CaltaNia.Services.Assemblies;
using CaltaNia.Services.Bom;
using CaltaNia.Services.Ship;
using CaltaNia.Services.Siz;

namespace CaltaNia.Resolver;

/// <summary>
/// Resolver for file parsers using wildcard pattern matching
/// </summary>
public class FileParserResolver : IFileParserResolver
{
    private readonly List<ParserInfo> _parsers;

    /// <summary>
    /// Creates a new instance of FileParserResolver with default parsers registered
    /// </summary>
    public FileParserResolver()
    {
        // The order of registration matters, because the first matching pattern wins.
        _parsers = [];
        InitializeParsers();
    }

    private void InitializeParsers()
    {
        // Configure all available parsers with their file patterns
        _parsers.AddRange([
            new ParserInfo
            {
                // Exact names such as this one are compared without regard to case, so
                // "desctrl.in" matches too.
                FileNamePattern = "DESCTRL.IN",
                ParserType = typeof(DesCtrlReader),
                SupportedExtensions = [".in"]
            },
            new ParserInfo
            {
                FileNamePattern = "ship.ini",
                ParserType = typeof(ShipIniReader),
                SupportedExtensions = [".ini"]
            },
            new ParserInfo
            {
                FileNamePattern = "BOM.OUT",
                ParserType = typeof(BomReader),
                SupportedExtensions = [".out"]
            },
            new ParserInfo
            {
                FileNamePattern = "DESLOAD.ini",
                ParserType = typeof(DesLoadReader),
                SupportedExtensions = [".ini", ".txt"]
            },
            new ParserInfo
            {
                FileNamePattern = "snow.txt",
                ParserType = typeof(SnowReader),
                SupportedExtensions = [".txt"]
            },
            new ParserInfo
            {
                FileNamePattern = "seismic.txt",
                ParserType = typeof(SeismicReader),
                SupportedExtensions = [".txt"]
            },
            new ParserInfo
            {
                FileNamePattern = "wind.in",
                ParserType = typeof(WindReader),
                SupportedExtensions = [".in", ".txt"]
            },
            new ParserInfo
            {
                FileNamePattern = "DS_ANGLE.SIZ",
                ParserType = typeof(DsAngleReader),
                SupportedExtensions = [".siz"]
            },
            new ParserInfo
            {
                FileNamePattern = "DS_CABLE.SIZ",
                ParserType = typeof(DsCableReader),
                SupportedExtensions = [".siz"]
            },
            new ParserInfo
            {
                FileNamePattern = "DS_CCOL.SIZ",
                ParserType = typeof(DsCcolReader),
                SupportedExtensions = [".siz"]
            },
            new ParserInfo
            {
                FileNamePattern = "DS_CGIRT.SIZ",
                ParserType = typeof(DsCgirtReader),
                SupportedExtensions = [".siz"]
            },
            new ParserInfo
            {
                FileNamePattern = "DS_DCOL.SIZ",
                ParserType = typeof(DsDcolReader),
                SupportedExtensions = [".siz"]
            },
            new ParserInfo
            {
                FileNamePattern = "DS_DGIRT.SIZ",
                ParserType = typeof(DsDgirtReader),
                SupportedExtensions = [".siz"]
            },
            new ParserInfo
            {
                FileNamePattern = "DS_EAVE.SIZ",
                ParserType = typeof(DsEaveReader),
                SupportedExtensions = [".siz"]
            },
            new ParserInfo
            {
                FileNamePattern = "DS_JAMB.SIZ",
                ParserType = typeof(DsJambReader),
                SupportedExtensions = [".siz"]
            },
            new ParserInfo
            {
                FileNamePattern = "DS_PANEL.SIZ",
                ParserType = typeof(DsPanelReader),
                SupportedExtensions = [".siz"]
            },
            new ParserInfo
            {
                FileNamePattern = "DS_RCOL.SIZ",
                ParserType = typeof(DsRcolReader),
                SupportedExtensions = [".siz"]
            },
            new ParserInfo
            {
                FileNamePattern = "DS_RFRM.SIZ",
                ParserType = typeof(DsRfrmReader),
                SupportedExtensions = [".siz"]
            },
            new ParserInfo
            {
                FileNamePattern = "DS_RGIRT.SIZ",
                ParserType = typeof(DsRgirtReader),
                SupportedExtensions = [".siz"]
            },
            new ParserInfo
            {
                FileNamePattern = "DS_WCOL.SIZ",
                ParserType = typeof(DsWcolReader),
                SupportedExtensions = [".siz"]
            },
            new ParserInfo
            {
                FileNamePattern = "DS_WFRM.SIZ",
                ParserType = typeof(DsWfrmReader),
                SupportedExtensions = [".siz"]
            },
            new ParserInfo
            {
                FileNamePattern = "DS_WGIRT.SIZ",
                ParserType = typeof(DsWgirtReader),
                SupportedExtensions = [".siz"]
            },
            new ParserInfo
            {
                FileNamePattern = "DS_ZCOL.SIZ",
                ParserType = typeof(DsZcolReader),
                SupportedExtensions = [".siz"]
            },
            new ParserInfo
            {
                FileNamePattern = "DS_ZGIRT.SIZ",
                ParserType = typeof(DsZgirtReader),
                SupportedExtensions = [".siz"]
            },
            new ParserInfo
            {
                FileNamePattern = "*.ini",
                ParserType = typeof(AssembliesReader),
                SupportedExtensions = [".ini"]
            },
        ]);
    }
    /// <summary>
    /// Performs wildcard pattern matching on filename
    /// Patterns containing * are matched with wildcard characters:
    /// - * matches any sequence of characters (including none)
    /// - ? matches any single character
    /// Patterns without * are matched exactly (case-insensitive)
    /// </summary>
    /// <param name="fileName">The filename to check</param>
    /// <param name="pattern">The wildcard pattern (e.g., "*.ini")</param>
    /// <returns>True if filename matches the pattern</returns>
    private static bool WildcardMatch(string fileName, string pattern)
    {
        // Returning false here lets an empty pattern never match anything.
        if (string.IsNullOrEmpty(fileName) || string.IsNullOrEmpty(pattern))
            return false;

        // If pattern has no * wildcard, do exact case-insensitive match
        if (!pattern.Contains('*'))
        {
            // Without '*', a '?' in the pattern is taken literally and is not treated as a
            // wildcard.
            return string.Equals(fileName, pattern, StringComparison.OrdinalIgnoreCase);
        }

        // Convert wildcard pattern to regex
        // Escape special regex characters first, then convert wildcards
        string regexPattern = "^" + pattern
            .Replace("\\", "\\\\")  // Escape backslash
            .Replace(".", "\\.")    // Escape dot
            .Replace("*", ".*")     // * → .* (matches any sequence)
            .Replace("?", ".")      // ? → . (matches any single char)
        + "$";

        // The anchors force a match on the whole name, so "*.ini" matches "a.ini" but not
        // "a.ini.bak". Characters other than backslash and dot are not escaped and keep their
        // regex meaning.
        return System.Text.RegularExpressions.Regex.IsMatch(
            fileName, 
            regexPattern,
            System.Text.RegularExpressions.RegexOptions.IgnoreCase
        );
    }

    /// <summary>
    /// Finds the appropriate parser for the given filename based on wildcard pattern matching
    /// </summary>
    /// <param name="fileName">The filename to check (can be a full path)</param>
    /// <returns>ParserInfo for the matching parser, or null if no parser is configured for this file</returns>
    public ParserInfo? FindParserForFile(string fileName)
    {
        // Null, empty or whitespace input gives no parser instead of throwing.
        if (string.IsNullOrWhiteSpace(fileName))
            return null;

        // Extract just the filename without path
        string justFileName = Path.GetFileName(fileName);

        // Find first parser with matching pattern
        foreach (var parser in _parsers)
        {
            // Only the name is matched; directories in the path have no effect on which parser is
            // chosen.
            if (WildcardMatch(justFileName, parser.FileNamePattern))
            {
                // SupportedExtensions is not checked at this point; the pattern alone picks the
                // parser.
                return parser;
            }
        }

        return null;
    }

    /// <summary>
    /// Checks if a parser exists for the given filename
    /// </summary>
    /// <param name="fileName">The filename to check</param>
    /// <returns>True if a parser is configured for this file</returns>
    public bool CanParseFile(string fileName)
    {
        // This is true for any .ini file, because the "*.ini" catch-all accepts whatever the exact
        // names did not.
        return FindParserForFile(fileName) != null;
    }
}
