// Stands in for the Google Sheets wrapper's batch request (SpreadsheetUtil, spelled as its callers
// spell it), which here keeps spreadsheets as local .xlsx files: values, formulas and formats are
// queued against A1 ranges ("Job Details!A1:B4", "'Job Details'!E18", "BOM!G:G") and applied in
// order to the workbook by Sheets.BatchUpdate.
using System.Globalization;
using ClosedXML.Excel;

namespace SpreadsheetUtil;

public class SheeetsBatchUpdateRequest
{
    private readonly List<Action<XLWorkbook>> changes = new();

    /// <summary>
    /// Values for one row, or for one column when the range is a single column spanning several
    /// rows ("D5:D12"). Numbers stay numbers; text is kept as typed, even when it starts with "=".
    /// </summary>
    public void Add(string range, params object[] values) => Put(range, Lines(range, values), false);

    /// <summary>Values for several rows, from the range's top-left cell; rows may differ in length.</summary>
    public void Add(string range, params List<object>[] rows) => Put(range, rows, false);

    /// <summary>
    /// Like Add, but entered as a user would type them: text starting with "=" becomes a formula
    /// and numeric text becomes a number.
    /// </summary>
    public void Formula(string range, params object[] values) => Put(range, Lines(range, values), true);

    /// <summary>Sets the fill, bold, italic, text colour and number format of every cell in the range; null leaves that part as it is.</summary>
    public void Format(string range, SheetsColor backgroundColor = null, bool? bold = null, bool? italic = null, SheetsColor textColor = null, string numberFormat = null)
    {
        changes.Add(workbook =>
        {
            var style = Style(workbook, range);
            if (backgroundColor != null)
            {
                style.Fill.BackgroundColor = Color(backgroundColor);
                // Text stays readable on the dark fills (black section headers).
                style.Font.FontColor = Color(textColor ?? (backgroundColor.IsDark ? SheetsColor.White : SheetsColor.Black));
            }
            else if (textColor != null)
            {
                style.Font.FontColor = Color(textColor);
            }

            if (bold.HasValue) style.Font.Bold = bold.Value;
            if (italic.HasValue) style.Font.Italic = italic.Value;
            if (numberFormat != null) style.NumberFormat.Format = numberFormat;
        });
    }

    /// <summary>Sets the number format ("#,##0.00") of every cell in the range.</summary>
    public void Format(string range, string precision) => Format(range, numberFormat: precision);

    internal void ApplyTo(XLWorkbook workbook)
    {
        foreach (var change in changes) change(workbook);
    }

    private void Put(string range, IEnumerable<IList<object>> rows, bool userEntered)
    {
        var lines = rows.ToList();
        changes.Add(workbook =>
        {
            var first = Resolve(workbook, range).FirstCell();
            for (var r = 0; r < lines.Count; r++)
            {
                for (var c = 0; c < (lines[r]?.Count ?? 0); c++)
                {
                    Put(first.Worksheet.Cell(first.Address.RowNumber + r, first.Address.ColumnNumber + c), lines[r][c], userEntered);
                }
            }
        });
    }

    private static void Put(IXLCell cell, object value, bool userEntered)
    {
        switch (value)
        {
            case null:
            case string { Length: 0 }:
                cell.Value = Blank.Value;
                break;
            case string text when userEntered && text.StartsWith("="):
                cell.FormulaA1 = text.Substring(1);
                break;
            case string text when userEntered && double.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out var number):
                cell.Value = number;
                break;
            case string text:
                cell.Value = text;
                break;
            case bool flag:
                cell.Value = flag;
                break;
            case DateTime date:
                cell.Value = date;
                break;
            case byte or sbyte or short or ushort or int or uint or long or ulong or float or double or decimal:
                cell.Value = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                break;
            default:
                cell.Value = value.ToString();
                break;
        }
    }

    /// <summary>One row of values, or one value per row when the range is a single column over several rows.</summary>
    private static IEnumerable<IList<object>> Lines(string range, object[] values)
    {
        var ends = Address(range).Split(':');
        var singleColumn = ends.Length == 2
            && string.Equals(ends[0].TrimEnd("0123456789".ToCharArray()), ends[1].TrimEnd("0123456789".ToCharArray()), StringComparison.OrdinalIgnoreCase)
            && !string.Equals(ends[0], ends[1], StringComparison.OrdinalIgnoreCase);

        return singleColumn ? values.Select(v => (IList<object>)new List<object> { v }) : new[] { (IList<object>)values };
    }

    private static string Address(string range)
    {
        var bang = range.LastIndexOf('!');
        return range.Substring(bang + 1).Replace("$", string.Empty).Trim();
    }

    /// <summary>The style of the range's cells; a whole-column range ("BOM!G:G") styles the columns themselves.</summary>
    private static IXLStyle Style(XLWorkbook workbook, string range)
    {
        var cells = Resolve(workbook, range);
        return Address(range).Any(char.IsDigit) ? cells.Style : cells.Worksheet.Columns(Address(range)).Style;
    }

    /// <summary>The cells an A1 range names; a range without a tab name is on the first tab.</summary>
    internal static IXLRange Resolve(XLWorkbook workbook, string range)
    {
        var bang = range.LastIndexOf('!');
        IXLWorksheet worksheet;
        if (bang < 0)
        {
            worksheet = workbook.Worksheet(1);
        }
        else
        {
            var title = range.Substring(0, bang).Trim();
            if (title.Length > 1 && title.StartsWith("'") && title.EndsWith("'"))
            {
                title = title.Substring(1, title.Length - 2).Replace("''", "'");
            }

            if (!workbook.TryGetWorksheet(title, out worksheet))
            {
                throw new ArgumentException($"Unable to parse range: {range} (no tab named '{title}').", nameof(range));
            }
        }

        return worksheet.Range(Address(range));
    }

    private static XLColor Color(SheetsColor color) => XLColor.FromArgb(color.R, color.G, color.B);
}
