// Stands in for the Google Sheets wrapper Sheets (SpreadsheetUtil): each spreadsheet is a real
// .xlsx workbook (ClosedXML), one file per spreadsheet, kept under a local folder in place of
// Google Drive. The folder is the credentials string given to Create (a folder path; environment
// variables in it are expanded); when that is empty, the SPREADSHEETUTIL_FOLDER environment
// variable, else "SpreadsheetUtil" under the user's local application data. A Drive folder id
// becomes a subfolder of that folder. A spreadsheet's id is its file name without ".xlsx" (the
// title plus a short unique suffix), and its URL is the file:// URL of the file.
using ClosedXML.Excel;

namespace SpreadsheetUtil;

public class Sheets : ISheetsService
{
    public const string FolderVariable = "SPREADSHEETUTIL_FOLDER";

    private readonly string root;
    private string path;

    private Sheets(string root)
    {
        this.root = root;
    }

    /// <summary>The id of the spreadsheet last created, duplicated or loaded.</summary>
    public string Id { get; private set; }

    /// <summary>A file:// URL that opens the current spreadsheet.</summary>
    public string Url => path == null ? null : new Uri(path).AbsoluteUri;

    public static Task<Sheets> Create(string credentials)
    {
        var folder = credentials?.Trim();
        if (string.IsNullOrEmpty(folder)) folder = Environment.GetEnvironmentVariable(FolderVariable);
        if (string.IsNullOrEmpty(folder)) folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SpreadsheetUtil");

        folder = Path.GetFullPath(Environment.ExpandEnvironmentVariables(folder));
        Directory.CreateDirectory(folder);
        return Task.FromResult(new Sheets(folder));
    }

    /// <summary>Creates a workbook with the given tabs, in that order, and makes it the current spreadsheet.</summary>
    public void CreateSpreadsheet(string title, params string[] sheetTitles)
    {
        var file = NewFile(root, title);
        using (var workbook = new XLWorkbook())
        {
            foreach (var sheetTitle in sheetTitles.DefaultIfEmpty("Sheet1")) workbook.Worksheets.Add(sheetTitle);
            workbook.SaveAs(file);
        }

        Open(file);
    }

    public Task CreateSpreadsheetAsync(string title, params string[] sheetTitles) => Task.Run(() => CreateSpreadsheet(title, sheetTitles));

    public Task LoadSpreadsheet(string spreadsheetId) => Task.Run(() => Open(Require(spreadsheetId)));

    /// <summary>Copies the template workbook, under the new title, into the folder named by folderId, and makes the copy current.</summary>
    public Task DuplicateSpreadsheet(string templateId, string title, string credentials, string folderId) => Task.Run(() =>
    {
        var template = Require(templateId);
        var file = NewFile(Folder(folderId), title);
        File.Copy(template, file);
        Open(file);
    });

    /// <summary>Moves the current spreadsheet into the folder named by folderId.</summary>
    public Task MoveSpreadsheet(string folderId, string credentials) => Task.Run(() =>
    {
        var file = Path.Combine(Folder(folderId), Path.GetFileName(Current));
        if (!string.Equals(file, path, StringComparison.Ordinal)) File.Move(path, file);
        Open(file);
    });

    public Task<bool> IsSpreadsheetExist(string spreadsheetId, string credentials) => Task.Run(() => Find(spreadsheetId) != null);

    public Task DeleteSpreadsheet(string spreadsheetId, string credentials) => Task.Run(() => File.Delete(Require(spreadsheetId)));

    /// <summary>Empties the values and formulas of the named tabs, keeping their formats.</summary>
    public Task ClearSpreadsheetAsync(string spreadsheetId, IEnumerable<string> sheetTitles) => Task.Run(() =>
        Edit(Require(spreadsheetId), workbook =>
        {
            foreach (var sheetTitle in sheetTitles) workbook.Worksheet(sheetTitle).Clear(XLClearOptions.Contents);
        }));

    public string GetIdFromUrl(string url) => Util.GetIdFromUrl(url);

    /// <summary>The current spreadsheet's tab titles, left to right.</summary>
    public IList<string> GetSheetTitles()
    {
        using var workbook = new XLWorkbook(Current);
        return workbook.Worksheets.OrderBy(w => w.Position).Select(w => w.Name).ToList();
    }

    /// <summary>The tab's id within the spreadsheet (its zero-based position, as the first tab is gid 0).</summary>
    public int GetSheetId(string sheetTitle)
    {
        using var workbook = new XLWorkbook(Current);
        return workbook.Worksheet(sheetTitle).Position - 1;
    }

    /// <summary>Applies the queued values, formulas and formats to the current spreadsheet and saves it.</summary>
    public void BatchUpdate(SheeetsBatchUpdateRequest request) => Edit(Current, request.ApplyTo);

    public Task BatchUpdateAsync(SheeetsBatchUpdateRequest request) => Task.Run(() => BatchUpdate(request));

    /// <summary>Freezes the top rowCount rows of the tab at once.</summary>
    public void FreezeRows(string sheetTitle, int rowCount) => Edit(Current, workbook => workbook.Worksheet(sheetTitle).SheetView.FreezeRows(rowCount));

    private string Current => path ?? throw new InvalidOperationException("No spreadsheet has been created or loaded.");

    private void Open(string file)
    {
        path = file;
        Id = Path.GetFileNameWithoutExtension(file);
    }

    private static void Edit(string file, Action<XLWorkbook> change)
    {
        using var workbook = new XLWorkbook(file);
        change(workbook);
        workbook.Save();
    }

    private string Folder(string folderId)
    {
        var folder = string.IsNullOrEmpty(folderId) ? root : Path.Combine(root, folderId);
        Directory.CreateDirectory(folder);
        return folder;
    }

    private string Find(string spreadsheetId) => string.IsNullOrEmpty(spreadsheetId)
        ? null
        : Directory.EnumerateFiles(root, spreadsheetId + ".xlsx", SearchOption.AllDirectories).FirstOrDefault();

    private string Require(string spreadsheetId) =>
        Find(spreadsheetId) ?? throw new FileNotFoundException($"No spreadsheet '{spreadsheetId}' under {root}.", spreadsheetId + ".xlsx");

    /// <summary>A new file for a spreadsheet: its title, made safe for a file name, and a short unique suffix.</summary>
    private static string NewFile(string folder, string title)
    {
        var name = new string((title ?? string.Empty).Select(c => c < ' ' || "\\/:*?\"<>|#%".IndexOf(c) >= 0 ? '_' : c).ToArray()).Trim();
        var suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
        return Path.Combine(folder, (name.Length == 0 ? suffix : name + "-" + suffix) + ".xlsx");
    }
}
