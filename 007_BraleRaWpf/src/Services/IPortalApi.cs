/*
 * Portal queries come in five pairs. Each Run method takes a dealer code and job number, except
 * the zip code query, which takes a destination and zip codes. Its Get or Update counterpart takes
 * a path instead. Results cover job info, replacement strings, insulation values, zip codes and
 * the quote URL.
 */
using BraleRa.Wpf.Model;

namespace BraleRa.Wpf.Services
{
    public interface IPortalApi
    {
        Task<JobInfo> RunAsync(string dealerCode, string jobNumber);

        Task<JobInfo> GetJobInfoAsync(string path);

        Task<Dictionary<string, string>> RunReplacementStringsAsync(string dealerCode, string jobNumber);

        Task<Dictionary<string, string>> GetReplacementStringsAsync(string path);

        Task<Dictionary<string, string>> RunInsulationAsync(string dealerCode, string jobNumber);

        Task<Dictionary<string, string>> GetInsulationAsync(string path);

        Task<ZipCodesResult> RunZipCodesAsync(string destinationZip, IEnumerable<string> zipCodes);

        Task<ZipCodesResult> GetZipCodesAsync(string path);

        Task<string> RunQuoteUrlAsync(string dealerCode, string jobNumber, string quoteUrl);

        Task<string> UpdateQuoteUrlAsync(string path, string quoteUrl);
    }
}
