/*
 * Abstracts HTTP calls to the server API: typed GET, POST, PUT, PATCH and DELETE, file download
 * and upload, and a HEAD existence check. The plain methods return T directly. The WithResponse
 * variants wrap the result in IResponse, which adds status, error, headers and duration.
 */
using System.Net.Http;
using BraleRa.Wpf.Model.API;
using ALTENOR.Common.Dto;

namespace BraleRa.Wpf.Services
{
    public interface IHttpService
    {
        Task<T> GetAsync<T>(string uri);

        Task<T> PostAsync<T>(string uri, object data);

        Task<T> PutAsync<T>(string uri, object data);

        Task<T> PatchAsync<T>(string uri, object data);

        Task<bool> DeleteAsync(string uri);

        Task DownloadFileAsync(string fileUri, string fileDownloadPath);

        Task DownloadFilesBatchAsync(DownloadFilesDto dto, string folderPath);

        Task<HttpResponseMessage> UploadFileAsync(string filePath, string uri);

        /// <summary>
        /// The upload methods that return T limit it to reference types. UploadFileAsync instead
        /// returns the raw HttpResponseMessage.
        /// </summary>
        Task<T> UploadFilesAsync<T>(IEnumerable<BulkUploadFileDto> filesToUpload, string uri)
            where T : class;

        Task<T> UploadSharedFilesAsync<T>(string[] filePaths, string uri)
            where T : class;

        Task<bool> HeadExistsAsync(string uri);

        // With Response Resault
        Task<IResponse<T>> GetWithResponseAsync<T>(string uri);

        Task<IResponse<T>> PostWithResponseAsync<T>(string uri, object data);

        Task<IResponse<T>> PutWithResponseAsync<T>(string uri, object data);

        Task<IResponse<T>> PatchWithResponseAsync<T>(string uri, object data);

        Task<IResponse<bool>> DeleteWithResponseAsync(string uri);
    }
}
