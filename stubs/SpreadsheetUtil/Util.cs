// Stands in for the Google Sheets wrapper's Util (SpreadsheetUtil), which here keeps spreadsheets
// as local .xlsx files: reads a spreadsheet id back out of its URL.
namespace SpreadsheetUtil;

public static class Util
{
    /// <summary>
    /// The id of the spreadsheet a URL opens: the file name without ".xlsx" for the file URLs
    /// Sheets.Url gives, the segment after "/d/" for a Google-style ".../d/&lt;id&gt;/edit" URL.
    /// Anything that is not an absolute URL (an id, an empty value) comes back unchanged.
    /// </summary>
    public static string GetIdFromUrl(string url)
    {
        if (string.IsNullOrWhiteSpace(url) || !Uri.TryCreate(url.Trim(), UriKind.Absolute, out var uri))
        {
            return url;
        }

        var segments = uri.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
        var d = Array.IndexOf(segments, "d");
        var id = !uri.IsFile && d >= 0 && d + 1 < segments.Length ? segments[d + 1] : segments.LastOrDefault() ?? string.Empty;
        id = Uri.UnescapeDataString(id);

        return id.EndsWith(".xlsx", StringComparison.OrdinalIgnoreCase) ? id.Substring(0, id.Length - ".xlsx".Length) : id;
    }
}
