namespace CaltaNia.Resolver;

/// <summary>
/// Information about a file parser
/// </summary>
public class ParserInfo
{
    /// <summary>
    /// Wildcard pattern to match the file name (e.g., "ship.ini", "*.ini", "BOM.OUT")
    /// Supports standard wildcard characters: * (any characters) and ? (single character)
    /// </summary>
    public string FileNamePattern { get; set; } = string.Empty;

    /// <summary>
    /// The concrete type of the parser implementation
    /// </summary>
    public Type ParserType { get; set; } = typeof(object);

    /// <summary>
    /// Optional extensions hints
    /// </summary>
    public string[] SupportedExtensions { get; set; } = Array.Empty<string>();
}
