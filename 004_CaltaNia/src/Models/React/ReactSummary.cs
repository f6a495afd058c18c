namespace CaltaNia.Models.React;

/// <summary>
/// Holds parsed reaction data for one file. Entries and footnotes are keyed by frame and column
/// line text, matched case-insensitively by the lookups.
/// </summary>
public class ReactSummary
{
     public List<FoundationLoadEntry> FoundationLoadEntries { get; set; }
     public Dictionary<string, string> Footnotes { get; set; }
     public List<RigidFrameColumnReaction> RigidFrameColumnReactions { get; set; }
     public List<EndwallColumnReaction> EndwallColumnReactions { get; set; }
     public Dictionary<string, string> RigidFrameColumnReactionFootnotes { get; set; }

    public string FilePath { get; set; } = string.Empty;

    public ReactSummary(string filePath)
    {
        FilePath = filePath;
        FoundationLoadEntries = new List<FoundationLoadEntry>();
        Footnotes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        RigidFrameColumnReactions = new List<RigidFrameColumnReaction>();
        EndwallColumnReactions = new List<EndwallColumnReaction>();
        RigidFrameColumnReactionFootnotes = new Dictionary<string, string>();
    }

    /// <summary>
    /// Gets all unique frame line numbers from foundation load entries
    /// </summary>
    public IEnumerable<string> GetFrameLines()
    {
        return FoundationLoadEntries
            .Select(entry => entry.FrameLine)
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .OrderBy(frameLine => frameLine);
    }

    /// <summary>
    /// Gets all unique column line identifiers from foundation load entries
    /// </summary>
    public IEnumerable<string> GetColumnLines()
    {
        return FoundationLoadEntries
            .Select(entry => entry.ColumnLine)
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .OrderBy(columnLine => columnLine);
    }

    /// <summary>
    /// Gets foundation load entries for a specific frame line
    /// </summary>
    public IEnumerable<FoundationLoadEntry> GetFoundationLoadEntriesForFrame(string frameLine)
    {
        return FoundationLoadEntries
            .Where(entry => entry.FrameLine.Equals(frameLine, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Gets foundation load entries for a specific column line
    /// </summary>
    public IEnumerable<FoundationLoadEntry> GetFoundationLoadEntriesForColumn(string columnLine)
    {
        return FoundationLoadEntries
            .Where(entry => entry.ColumnLine.Equals(columnLine, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Gets a specific foundation load entry for a frame and column combination
    /// </summary>
    public FoundationLoadEntry? GetFoundationLoadEntry(string frameLine, string columnLine)
    {
        // Whitespace-only arguments also throw. The lookup is case-insensitive and returns the
        // first match, or null if none.
        if (string.IsNullOrWhiteSpace(frameLine))
            throw new ArgumentException("Frame line cannot be null or empty.", nameof(frameLine));
        
        if (string.IsNullOrWhiteSpace(columnLine))
            throw new ArgumentException("Column line cannot be null or empty.", nameof(columnLine));

        return FoundationLoadEntries.FirstOrDefault(entry =>
            entry.FrameLine.Equals(frameLine, StringComparison.OrdinalIgnoreCase) &&
            entry.ColumnLine.Equals(columnLine, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Gets foundation load entries that have footnote markers
    /// </summary>
    public IEnumerable<FoundationLoadEntry> GetFootnotedFoundationLoadEntries()
    {
        return FoundationLoadEntries.Where(entry => entry.HasFootnote);
    }

    /// <summary>
    /// Gets footnote text for a specific frame identifier
    /// </summary>
    public string GetFootnote(string frameIdentifier)
    {
        // A missing identifier gives an empty string instead of throwing.
        return Footnotes.TryGetValue(frameIdentifier, out var footnote) ? footnote : string.Empty;
    }

    /// <summary>
    /// Checks if the React file exists
    /// </summary>
    public bool FileExists()
    {
        return File.Exists(FilePath);
    }

    /// <summary>
    /// Gets a summary of the parsed React data
    /// </summary>
    public string GetSummary()
    {
        // Frames and columns are counted case-insensitively, so "a" and "A" count once.
        int totalFrames = GetFrameLines().Count();
        int totalColumns = GetColumnLines().Count();
        int totalEntries = FoundationLoadEntries.Count;
        int totalFootnotes = Footnotes.Count;

        return $"Parsed {totalEntries} entries from {totalFrames} frames and {totalColumns} columns. " +
               $"Found {totalFootnotes} footnote(s).";
    }

    /// <summary>
    /// Adds a foundation load entry to the summary
    /// </summary>
    public void AddFoundationLoadEntry(FoundationLoadEntry entry)
    {
        // Null entries are ignored so the lists never hold null.
        if (entry != null)
        {
            FoundationLoadEntries.Add(entry);
        }
    }

    /// <summary>
    /// Adds a footnote to the summary
    /// </summary>
    public void AddFootnote(string frameIdentifier, string definition)
    {
        // Empty keys or text are ignored. A repeated identifier replaces the earlier definition.
        if (!string.IsNullOrEmpty(frameIdentifier) && !string.IsNullOrEmpty(definition))
        {
            Footnotes[frameIdentifier] = definition;
        }
    }

    /// <summary>
    /// Adds a RF column reaction to the summary
    /// </summary>
    public void AddRigidFrameColumnReaction(RigidFrameColumnReaction reaction)
    {
        if (reaction != null)
        {
            RigidFrameColumnReactions.Add(reaction);
        }
    }

    /// <summary>
    /// Adds an Endwall column reaction to the summary
    /// </summary>
    public void AddEndwallColumnReaction(EndwallColumnReaction reaction)
    {
        if (reaction != null)
        {
            EndwallColumnReactions.Add(reaction);
        }
    }

    /// <summary>
    /// Adds a RF column reaction footnote to the summary
    /// </summary>
    public void AddRigidFrameColumnReactionFootnote(string frameIdentifier, string definition)
    {
        if (!string.IsNullOrEmpty(frameIdentifier) && !string.IsNullOrEmpty(definition))
        {
            RigidFrameColumnReactionFootnotes[frameIdentifier] = definition;
        }
    }
}
