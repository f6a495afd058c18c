/*
 * Turns published file change and rename events into parse attempts while the service is active.
 * Start subscribes two Prism handlers and Stop removes them. _isActive prevents a double
 * subscription, and _disposed blocks any start after Dispose. Each event that is not a deletion
 * leads to an existence check and a call to the parser service. The outcome is raised to listeners
 * as FileParsed or ParseFailed.
 */
using BraleRa.Wpf.Model.FileParser;
using BraleRa.Wpf.Model.FolderWatcher;
using Microsoft.Extensions.Logging;
using Prism.Events;

namespace BraleRa.Wpf.Services.FileParser
{
    public class FileChangeParsingService : IFileChangeParsingService
    {
        #region Data Members

        private readonly IEventAggregator _eventAggregator;
        private readonly IFileParserService _fileParserService;
        private readonly ILogger<FileChangeParsingService> _logger;

        /// <summary>
        /// This is true exactly while both handlers are subscribed, and Start and Stop are its only
        /// writers.
        /// </summary>
        private bool _isActive;
        /// <summary>
        /// Dispose sets this once and nothing clears it, so from then on Start throws and Stop
        /// returns at its guard.
        /// </summary>
        private bool _disposed;

        #endregion

        #region Events

        public event EventHandler<FileParseCompletedEventArgs<object>>? FileParsed;
        public event EventHandler<FileParseFailedEventArgs>? ParseFailed;
        #endregion

        #region Properties

        /// <summary>
        /// Gets whether the service is currently processing files
        /// </summary>
        public bool IsActive => _isActive;

        #endregion

        #region Constructor

        public FileChangeParsingService(
            IEventAggregator eventAggregator,
            IFileParserService fileParserService,
            ILogger<FileChangeParsingService> logger)
        {
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _fileParserService = fileParserService ?? throw new ArgumentNullException(nameof(fileParserService));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Starts monitoring and processing file changes
        /// </summary>
        public void Start()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(nameof(FileChangeParsingService));
            }

            // Returning early keeps one subscription per handler however often Start is called.
            if (_isActive)
            {
                return;
            }

            _logger.LogInformation("Starting file change parsing service");

            // Subscribe to file change events
            _eventAggregator.GetEvent<JobFileChangePubSubEvent>().Subscribe(OnFileChanged);
            // With Prism's default options these handlers run on the publisher's thread. _isActive
            // is set only after both subscriptions succeed.
            _eventAggregator.GetEvent<JobFileRenamedPubSubEvent>().Subscribe(OnFileRenamed);

            _isActive = true;
            _logger.LogInformation("File change parsing service started");
        }

        /// <summary>
        /// Stops monitoring and processing file changes
        /// </summary>
        public void Stop()
        {
            if (!_isActive)
            {
                return;
            }

            _logger.LogInformation("Stopping file change parsing service");

            // Unsubscribe from file change events
            _eventAggregator.GetEvent<JobFileChangePubSubEvent>().Unsubscribe(OnFileChanged);
            // Prism finds each subscription by an equal delegate, and a method group on this same
            // instance compares equal, so these calls remove what Start added.
            _eventAggregator.GetEvent<JobFileRenamedPubSubEvent>().Unsubscribe(OnFileRenamed);

            _isActive = false;
            _logger.LogInformation("File change parsing service stopped");
        }

        /// <summary>
        /// Initiates async file processing for the given file path
        /// </summary>
        /// <param name="e"></param>
        private async void OnFileChanged(JobFileSystemEventArgs e)
        {
            // The handler is async void, so an exception escaping it would surface on the
            // synchronization context rather than reach any caller. The catch logs it instead.
            try
            {
                // Skip events for deleted files
                if (e.ChangeType == WatcherChangeTypes.Deleted)
                {
                   // A deleted file would fail the existence check anyway, and skipping it here
                   // avoids the not-found warning.
                   return;
                }

                // Always use the current full path from the event to ensure we have the correct location
                // even if the file was moved from its original path
                var currentFilePath = e.FullPath;

                await ProcessFileChangeAsync(currentFilePath, e.Name ?? string.Empty);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error processing file change event for {FileName}", e.Name);
            }
        }

        /// <summary>
        /// Handles file rename events and processes the renamed file
        /// </summary>
        /// <param name="e">File rename event arguments</param>
        private async void OnFileRenamed(JobFileRenamedEventArgs e)
        {
            // e.FullPath and e.Name hold the names after the rename, so the file is parsed under
            // its new name, and parser lookup uses that name.
            try
            {
                // Always process renamed files (they can be renamed to become parsable file types)
                await ProcessFileChangeAsync(e.FullPath, e.Name);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error processing file rename event for {FileName}", e.Name);
            }
        }

        /// <summary>
        /// Processes a file change asynchronously, parsing the file if it's a supported type
        /// </summary>
        /// <param name="filePath">Path to the file to process</param>
        /// <param name="fileName">Name of the file for logging</param>
        private async Task ProcessFileChangeAsync(string filePath, string fileName)
        {
            try
            {
                _logger.LogInformation("Processing file change: {FileName}", fileName);

                // The file is checked here as well as in the parser service, so a file that is
                // gone before processing only logs a warning, and neither FileParsed nor
                // ParseFailed is raised for it.
                if (!File.Exists(filePath))
                {
                    _logger.LogWarning("File not found: {FilePath}", filePath);
                    return;
                }

                // With T as object, any non-null parser output counts as success and a null output
                // comes back as a failure. Unsupported file names also come back as failed results
                // rather than exceptions.
                var result = await _fileParserService.ParseFileAsync<object>(filePath);

                if (result.Success)
                {
                    _logger.LogInformation("Successfully parsed file: {FileName} using parser: {ParserType}",
                        fileName, result.UsedParser?.ParserType.Name);

                    FileParsed?.Invoke(this, new FileParseCompletedEventArgs<object>
                    {
                        FilePath = filePath,
                        ParsedData = result.Data,
                        Parser = result.UsedParser
                    });
                }
                else
                {
                    _logger.LogWarning("Failed to parse file: {FileName}. Error: {ErrorMessage}",
                        fileName, result.ErrorMessage);

                    // ErrorMessage falls back to "Unknown error" when the result has none, and
                    // Exception may be null.
                    ParseFailed?.Invoke(this, new FileParseFailedEventArgs
                    {
                        FilePath = filePath,
                        ErrorMessage = result.ErrorMessage ?? "Unknown error",
                        Exception = result.Exception
                    });
                }
            }
            catch (Exception ex)
            {
                // Anything thrown in the steps above, including by a FileParsed subscriber, is
                // reported as ParseFailed with the exception's message.
                _logger.LogError(ex, "Unexpected error processing file change: {FileName}", fileName);

                ParseFailed?.Invoke(this, new FileParseFailedEventArgs
                {
                    FilePath = filePath,
                    ErrorMessage = ex.Message,
                    Exception = ex
                });
            }
        }

        /// <summary>
        /// Disposes the service and stops monitoring
        /// </summary>
        public void Dispose()
        {
            if (_disposed)
                return;

            // Stop runs before the flag is set, so the subscriptions are gone once the service is
            // disposed. A second Dispose returns at the guard.
            Stop();
            _disposed = true;
        }
        #endregion
    }
}
