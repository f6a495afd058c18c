// Stands in for the Google Sheets wrapper's ISheetsService (SpreadsheetUtil), which here keeps
// spreadsheets as local .xlsx files: the members 007's BOM writer and view model call.
namespace SpreadsheetUtil;

public interface ISheetsService
{
    string Url { get; }

    Task CreateSpreadsheetAsync(string title, params string[] sheetTitles);

    Task MoveSpreadsheet(string folderId, string credentials);

    Task DeleteSpreadsheet(string spreadsheetId, string credentials);

    void BatchUpdate(SheeetsBatchUpdateRequest request);

    void FreezeRows(string sheetTitle, int rowCount);
}
