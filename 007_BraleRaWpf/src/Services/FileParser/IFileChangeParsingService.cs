using BraleRa.Wpf.Model.FileParser;

namespace BraleRa.Wpf.Services.FileParser
{
    /// <summary>
    /// Interface for file change parsing events
    /// </summary>
    public interface IFileChangeParsingService : IDisposable
    {
        /// <summary>
        /// Event fired when a file is successfully parsed
        /// </summary>
        event EventHandler<FileParseCompletedEventArgs<object>>? FileParsed;

        /// <summary>
        /// Event fired when file parsing fails
        /// </summary>
        event EventHandler<FileParseFailedEventArgs>? ParseFailed;

        /// <summary>
        /// Gets whether the parsing service is active
        /// </summary>
        bool IsActive { get; }

        /// <summary>
        /// Starts the file parsing service
        /// </summary>
        void Start();

        /// <summary>
        /// Stops the file parsing service
        /// </summary>
        void Stop();
    }
}
