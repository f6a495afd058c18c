// Stands in for the Google Sheets wrapper's ISheetsFactory (SpreadsheetUtil), which here keeps
// spreadsheets as local .xlsx files: SheetsFactory is the implementation an app registers.
namespace SpreadsheetUtil;

public interface ISheetsFactory
{
    Task<ISheetsService> CreateAsync(string credentials);
}

public class SheetsFactory : ISheetsFactory
{
    public async Task<ISheetsService> CreateAsync(string credentials) => await Sheets.Create(credentials);
}
