using BraleRa.Wpf.Model.FileParser;

namespace BraleRa.Wpf.Services.FileParser
{
    /// <summary>
    /// Interface for file parsing services
    /// </summary>
    public interface IFileParserService
    {
        /// <summary>
        /// Parses a file and returns structured data
        /// </summary>
        /// <typeparam name="T">The type of data expected from parsing</typeparam>
        /// <param name="filePath">Path to the file to parse</param>
        /// <returns>Parse result containing the parsed data or error information</returns>
        Task<FileParseResult<T>> ParseFileAsync<T>(string filePath) where T : class;

        /// <summary>
        /// Checks if the parser can handle the specified file
        /// </summary>
        /// <param name="filePath">Path to the file to check</param>
        /// <returns>True if the file can be parsed, false otherwise</returns>
        bool CanParseFile(string filePath);
    }
}
