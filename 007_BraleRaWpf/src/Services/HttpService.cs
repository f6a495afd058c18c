/*
 * The portal client behind IHttpService. Every instance shares one HttpClient, so the session
 * cookie that POST "login" sets is sent with every later request, from this service and from the
 * services derived from it (SizLibraryService). Routes are relative to the HostBaseAddress
 * setting. Bodies are JSON (web defaults: camelCase, case-insensitive). A 404 answers the plain
 * calls with the type's default (null); any other failure status throws HttpRequestException with
 * the server's text. The *WithResponseAsync calls never throw: they wrap the outcome in IResponse.
 * Uploads are multipart/form-data: one part "files" per file (its file name as the part's file
 * name); the multi-file upload adds a part "metadata" holding the upload dtos as a JSON array in
 * the same order. The batch download POSTs DownloadFilesDto and unpacks the zip it gets back into
 * the folder, overwriting.
 */
using System.Configuration;
using System.Diagnostics;
using System.IO.Compression;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using ALTENOR.Common.Dto;
using BraleRa.Wpf.Model.API;
using Microsoft.Extensions.Logging;
using Prism.Dialogs;

namespace BraleRa.Wpf.Services;

/// <summary>
/// All members share the static client, so the address and cookies are per process, not per
/// instance.
/// </summary>
public class HttpService : IHttpService
{
    /// <summary>
    /// Guards _client and _baseAddress together. The Client getter and the BaseAddress setter both
    /// hold it, so a request never builds a client from a half-changed address.
    /// </summary>
    private static readonly object ClientLock = new();
    /// <summary>
    /// Null until the first request, and null again after BaseAddress is set. The Client getter
    /// rebuilds it on the next request.
    /// </summary>
    private static HttpClient? _client;

    private readonly ILogger _logger;

    /// <summary>
    /// Read once, when the type is first used; a later change to the config file is not picked up.
    /// </summary>
    private static string? _baseAddress = ConfigurationManager.AppSettings["HostBaseAddress"];

    /// <summary>
    /// The portal address, read from the HostBaseAddress setting; setting it makes the next request
    /// start a new client (and session cookie) on the new address.
    /// </summary>
    public static string? BaseAddress
    {
        get => _baseAddress;
        set
        {
            lock (ClientLock)
            {
                _baseAddress = value;
                // Dropping the client also drops its cookie container, so the session from the
                // previous login does not carry over to the new address.
                _client = null;
            }
        }
    }

    public HttpService(INotificationService notificationService, IDialogService dialogService, ILogger<HttpService> logger)
    {
        _logger = logger;
    }

    protected static HttpClient Client
    {
        get
        {
            lock (ClientLock)
            {
                if (_client == null)
                {
                    // A missing setting fails here, on the first request, not when the service is
                    // constructed.
                    if (string.IsNullOrWhiteSpace(BaseAddress))
                        throw new InvalidOperationException("The HostBaseAddress setting is missing.");

                    // The handler's own CookieContainer is what keeps the session cookie from
                    // "login" across requests.
                    var handler = new HttpClientHandler { CookieContainer = new CookieContainer(), UseCookies = true };
                    // Ensures exactly one trailing slash, so relative routes append rather than
                    // replace. A base ending "/api" becomes "/api/", and "login" then resolves to
                    // "/api/login". Without the slash, it would replace "api" and give "/login".
                    _client = new HttpClient(handler) { BaseAddress = new Uri(BaseAddress.TrimEnd('/') + "/") };
                    _client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                }
                return _client;
            }
        }
    }

    /// <summary>
    /// Goes through ReadAsync, so a 404 returns default(T) instead of throwing.
    /// </summary>
    public Task<T> GetAsync<T>(string uri) => SendAsync<T>(HttpMethod.Get, uri, null);

    public Task<T> PostAsync<T>(string uri, object data) => SendAsync<T>(HttpMethod.Post, uri, JsonContent.Create(data));

    public Task<T> PutAsync<T>(string uri, object data) => SendAsync<T>(HttpMethod.Put, uri, JsonContent.Create(data));

    public Task<T> PatchAsync<T>(string uri, object data) => SendAsync<T>(HttpMethod.Patch, uri, JsonContent.Create(data));

    /// <summary>
    /// Never throws on a failure status. Any non-success, including 404, is logged and gives false.
    /// </summary>
    public async Task<bool> DeleteAsync(string uri)
    {
        using var response = await Client.DeleteAsync(uri);
        LogFailure(response, uri);
        return response.IsSuccessStatusCode;
    }

    /// <summary>
    /// 404 gives false, success gives true, and any other failure status throws through
    /// EnsureSuccessAsync.
    /// </summary>
    public async Task<bool> HeadExistsAsync(string uri)
    {
        using var response = await Client.SendAsync(new HttpRequestMessage(HttpMethod.Head, uri));
        if (response.StatusCode == HttpStatusCode.NotFound)
            return false;
        await EnsureSuccessAsync(response, uri);
        return true;
    }

    public async Task DownloadFileAsync(string fileUri, string fileDownloadPath)
    {
        // ResponseHeadersRead lets the body be streamed to the file instead of buffered in memory
        // first.
        using var response = await Client.GetAsync(fileUri, HttpCompletionOption.ResponseHeadersRead);
        await EnsureSuccessAsync(response, fileUri);
        // GetFullPath makes a bare file name resolve against the current directory, so the parent
        // folder can be created before File.Create, which overwrites an existing file.
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileDownloadPath))!);
        await using var target = File.Create(fileDownloadPath);
        await response.Content.CopyToAsync(target);
    }

    public async Task DownloadFilesBatchAsync(DownloadFilesDto dto, string folderPath)
    {
        using var response = await Client.PostAsync("files/batch", JsonContent.Create(dto));
        await EnsureSuccessAsync(response, "files/batch");
        // The folder is created before extraction. Entries with the same path as an existing file
        // replace it.
        Directory.CreateDirectory(folderPath);
        await using var stream = await response.Content.ReadAsStreamAsync();
        using var zip = new ZipArchive(stream, ZipArchiveMode.Read);
        zip.ExtractToDirectory(folderPath, overwriteFiles: true);
    }

    /// <summary>
    /// The status is not checked. The raw response goes to the caller, which owns and disposes it.
    /// </summary>
    public async Task<HttpResponseMessage> UploadFileAsync(string filePath, string uri)
    {
        using var content = new MultipartFormDataContent();
        AddFile(content, filePath);
        return await Client.PostAsync(uri, content);
    }

    public async Task<T> UploadFilesAsync<T>(IEnumerable<BulkUploadFileDto> filesToUpload, string uri) where T : class
    {
        // Materialized once, so the metadata array and the file parts come from the same sequence
        // in the same order.
        var files = filesToUpload.ToList();
        using var content = new MultipartFormDataContent();
        // The metadata part is added before any file part.
        content.Add(JsonContent.Create(files), "metadata");
        foreach (var file in files)
            AddFile(content, file.Path);
        using var response = await Client.PostAsync(uri, content);
        return await ReadAsync<T>(response, uri);
    }

    /// <summary>
    /// Same as UploadFilesAsync without the metadata part: one "files" part per path, in array
    /// order.
    /// </summary>
    public async Task<T> UploadSharedFilesAsync<T>(string[] filePaths, string uri) where T : class
    {
        using var content = new MultipartFormDataContent();
        foreach (var filePath in filePaths)
            AddFile(content, filePath);
        using var response = await Client.PostAsync(uri, content);
        return await ReadAsync<T>(response, uri);
    }

    public Task<IResponse<T>> GetWithResponseAsync<T>(string uri) => SendWithResponseAsync<T>(HttpMethod.Get, uri, null);

    public Task<IResponse<T>> PostWithResponseAsync<T>(string uri, object data) => SendWithResponseAsync<T>(HttpMethod.Post, uri, data);

    public Task<IResponse<T>> PutWithResponseAsync<T>(string uri, object data) => SendWithResponseAsync<T>(HttpMethod.Put, uri, data);

    public Task<IResponse<T>> PatchWithResponseAsync<T>(string uri, object data) => SendWithResponseAsync<T>(HttpMethod.Patch, uri, data);

    /// <summary>
    /// Converts the object-typed outcome to bool. A failure keeps its exception when there is one,
    /// otherwise its message, with "Request failed." as the fallback.
    /// </summary>
    public async Task<IResponse<bool>> DeleteWithResponseAsync(string uri)
    {
        var response = await SendWithResponseAsync<object>(HttpMethod.Delete, uri, null);
        return response.IsSuccess
            ? ApiResponse<bool>.Success(true, response.StatusCode, uri, response.Duration)
            : response.Exception != null
                ? ApiResponse<bool>.Failure(response.Exception, response.StatusCode, uri, response.Duration)
                : ApiResponse<bool>.Failure(response.ErrorMessage ?? "Request failed.", response.StatusCode, uri, response.Duration);
    }

    private async Task<T> SendAsync<T>(HttpMethod method, string uri, HttpContent? content)
    {
        // Disposing the request also disposes its JSON content once the response has been read.
        using var request = new HttpRequestMessage(method, uri) { Content = content };
        using var response = await Client.SendAsync(request);
        return await ReadAsync<T>(response, uri);
    }

    /// <summary>
    /// Catches every exception, including the missing-address one, network errors and JSON errors.
    /// Such failures are reported as ServiceUnavailable with no headers. Elapsed includes reading
    /// the body.
    /// </summary>
    private async Task<IResponse<T>> SendWithResponseAsync<T>(HttpMethod method, string uri, object? data)
    {
        var watch = Stopwatch.StartNew();
        try
        {
            using var request = new HttpRequestMessage(method, uri) { Content = data == null ? null : JsonContent.Create(data) };
            using var response = await Client.SendAsync(request);
            // The headers are copied before the using disposes the response.
            var headers = response.Headers.ToDictionary(h => h.Key, h => h.Value);
            if (!response.IsSuccessStatusCode)
            {
                LogFailure(response, uri);
                var error = await response.Content.ReadAsStringAsync();
                // Prefers the body text, then the reason phrase, then the status name. A 500 with
                // an empty body gives "Internal Server Error".
                return ApiResponse<T>.Failure(string.IsNullOrWhiteSpace(error) ? response.ReasonPhrase ?? response.StatusCode.ToString() : error,
                    response.StatusCode, uri, watch.Elapsed, headers);
            }
            return ApiResponse<T>.Success(await ReadBodyAsync<T>(response), response.StatusCode, uri, watch.Elapsed, headers);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Request {Method} {Uri} failed", method, uri);
            return ApiResponse<T>.Failure(ex, HttpStatusCode.ServiceUnavailable, uri, watch.Elapsed);
        }
    }

    private async Task<T> ReadAsync<T>(HttpResponseMessage response, string uri)
    {
        // A 404 is logged and returns default(T), which is null for reference types. It does not
        // throw.
        if (response.StatusCode == HttpStatusCode.NotFound)
        {
            LogFailure(response, uri);
            return default!;
        }
        await EnsureSuccessAsync(response, uri);
        return await ReadBodyAsync<T>(response);
    }

    /// <summary>
    /// An empty or blank body gives default(T).
    /// </summary>
    private static async Task<T> ReadBodyAsync<T>(HttpResponseMessage response)
    {
        var text = await response.Content.ReadAsStringAsync();
        if (string.IsNullOrWhiteSpace(text))
            return default!;
        // A string result from a non-JSON body is returned as is: text/plain abc gives abc. A JSON
        // body "\"abc\"" is deserialized, which also gives abc.
        if (typeof(T) == typeof(string) && response.Content.Headers.ContentType?.MediaType != "application/json")
            return (T)(object)text;
        return JsonSerializer.Deserialize<T>(text, new JsonSerializerOptions(JsonSerializerDefaults.Web))!;
    }

    private async Task EnsureSuccessAsync(HttpResponseMessage response, string uri)
    {
        if (response.IsSuccessStatusCode)
            return;
        LogFailure(response, uri);
        var error = await response.Content.ReadAsStringAsync();
        // The message reads "status reason: uri - body", for example "500 Internal Server Error:
        // jobs - text". The status code is carried on the exception.
        throw new HttpRequestException(
            $"{(int)response.StatusCode} {response.ReasonPhrase}: {uri}" + (string.IsNullOrWhiteSpace(error) ? string.Empty : $" - {error}"),
            null, response.StatusCode);
    }

    private void LogFailure(HttpResponseMessage response, string uri)
    {
        // Only non-success statuses are logged, so callers can call this unconditionally.
        if (!response.IsSuccessStatusCode)
            _logger.LogWarning("{Method} {Uri} answered {StatusCode}", response.RequestMessage?.Method, uri, (int)response.StatusCode);
    }

    private static void AddFile(MultipartFormDataContent content, string filePath)
    {
        // Reads the whole file into memory. A missing or locked file throws here, before any
        // request is sent.
        var fileContent = new ByteArrayContent(File.ReadAllBytes(filePath));
        fileContent.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
        content.Add(fileContent, "files", Path.GetFileName(filePath));
    }
}
