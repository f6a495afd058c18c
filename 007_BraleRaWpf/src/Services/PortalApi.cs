/*
 * The portal's job-dealer routes (job info, replacement strings, insulation shipping, zip
 * distances, quote url), as the Windows Forms program calls them, over the shared client of
 * HttpService (HostBaseAddress, session cookie). A request that does not succeed gives null.
 */
using System.Net.Http;
using BraleRa.Wpf.Model;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Prism.Dialogs;

namespace BraleRa.Wpf.Services;

public class PortalApi(INotificationService notificationService, IDialogService dialogService, ILogger<PortalApi> logger)
    : HttpService(notificationService, dialogService, logger), IPortalApi
{
    /// <summary>
    /// Builds "jobdealer/Info/{dealerCode}/{jobNumber}" from the two arguments as given and awaits
    /// GetJobInfoAsync, so a failed request gives null here too.
    /// </summary>
    public async Task<JobInfo> RunAsync(string dealerCode, string jobNumber)
    {
        return await GetJobInfoAsync("jobdealer/Info/" + dealerCode + "/" + jobNumber);
    }

    /// <summary>
    /// The path is relative to the client's base address, which is how the Run methods can pass
    /// only the route.
    /// </summary>
    public Task<JobInfo> GetJobInfoAsync(string path) => GetOrNullAsync<JobInfo>(path);

    public async Task<Dictionary<string, string>> RunReplacementStringsAsync(string dealerCode, string jobNumber)
    {
        return await GetReplacementStringsAsync("jobdealer/ReplacementStrings/" + dealerCode + "/" + jobNumber);
    }

    public Task<Dictionary<string, string>> GetReplacementStringsAsync(string path) => GetOrNullAsync<Dictionary<string, string>>(path);

    public async Task<Dictionary<string, string>> RunInsulationAsync(string dealerCode, string jobNumber)
    {
        return await GetInsulationAsync("jobdealer/InsulationShipping/" + dealerCode + "/" + jobNumber);
    }

    public Task<Dictionary<string, string>> GetInsulationAsync(string path) => GetOrNullAsync<Dictionary<string, string>>(path);

    public async Task<ZipCodesResult> RunZipCodesAsync(string destinationZip, IEnumerable<string> zipCodes)
    {
        // The zip codes are joined with "%2C", the URL-encoded comma, so they form one path
        // segment. For example, ["12345", "67890"] with destination "54321" gives
        // "job/ZipCodes/12345%2C67890/?destination=54321".
        return await GetZipCodesAsync("job/ZipCodes/" + string.Join("%2C", zipCodes) + "/?destination=" + destinationZip);
    }

    public Task<ZipCodesResult> GetZipCodesAsync(string path) => GetOrNullAsync<ZipCodesResult>(path);

    public async Task<string> RunQuoteUrlAsync(string dealerCode, string jobNumber, string quoteUrl)
    {
        return await UpdateQuoteUrlAsync("jobdealer/QuoteUrl/" + dealerCode + "/" + jobNumber, quoteUrl);
    }

    /// <summary>
    /// Sends a PUT whose body is the form field quoteUrl. It returns the raw response body as a
    /// string on a success status, and null otherwise.
    /// </summary>
    public async Task<string> UpdateQuoteUrlAsync(string path, string quoteUrl)
    {
        var formContent = new FormUrlEncodedContent(new[]
        {
            new KeyValuePair<string, string>("quoteUrl", quoteUrl)
        });
        using HttpResponseMessage response = await Client.PutAsync(path, formContent);
        return response.IsSuccessStatusCode ? await response.Content.ReadAsStringAsync() : null;
    }

    /// <summary>
    /// On a success status the body is read as text and deserialized with Newtonsoft into T. On any
    /// other status it returns null without reading the body. The response is disposed when the
    /// method returns. The method is static because it uses only the shared Client.
    /// </summary>
    private static async Task<T> GetOrNullAsync<T>(string path) where T : class
    {
        using HttpResponseMessage response = await Client.GetAsync(path);
        return response.IsSuccessStatusCode
            ? JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync())
            : null;
    }
}
