/*
 * Starts the file-change parsing service when a job loads and stops it when the job closes, driven
 * by the job data service's notifications. Results that the service reports through its FileParsed
 * and ParseFailed events are only logged here. Both sets of subscriptions are made in the
 * constructor and removed in Dispose, which also disposes the service.
 */
using BraleRa.Wpf.Model.FileParser;
using Microsoft.Extensions.Logging;

namespace BraleRa.Wpf.Services.FileParser
{
    /// <summary>
    /// Manages the lifecycle of FileChangeParsingService based on JobDataService events
    /// </summary>
    public class FileChangeParsingManager : IFileChangeParsingManager, IJobDataListener
    {
        #region Data members
        private readonly IFileChangeParsingService _fileChangeParsingService;
        private readonly IJobDataService _jobDataService;
        private readonly INotificationService _notificationService;
        private readonly ILogger<FileChangeParsingManager> _logger;
        #endregion

        #region Properties
        public bool IsActive => _fileChangeParsingService.IsActive;
        #endregion

        #region Constructor
        public FileChangeParsingManager(
            IFileChangeParsingService fileChangeParsingService,
            IJobDataService jobDataService,
            INotificationService notificationService,
            ILogger<FileChangeParsingManager> logger)
        {
            _fileChangeParsingService = fileChangeParsingService ?? throw new ArgumentNullException(nameof(fileChangeParsingService));
            _jobDataService = jobDataService ?? throw new ArgumentNullException(nameof(jobDataService));
            _notificationService = notificationService ?? throw new ArgumentNullException(nameof(notificationService));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));

            // Subscribe to events
            _jobDataService.Subscribe(this);
            _fileChangeParsingService.FileParsed += OnFileParsed;
            _fileChangeParsingService.ParseFailed += OnParseFailed;
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// The returned task is discarded. Because the handler below has no await, it runs to
        /// completion inside this call, on the thread that raised FileParsed.
        /// </summary>
        private void OnFileParsed(object? sender, FileParseCompletedEventArgs<object> e)
        {
            // Fire and forget async operation
            _ = HandleFileParsedAsync(e);
        }

        private async Task HandleFileParsedAsync(FileParseCompletedEventArgs<object> e)
        {
            try
            {
                // Parser may be null, in which case the parser name is logged as null.
                _logger.LogInformation("File successfully parsed: {FilePath} using {Parser}",
                    e.FilePath, e.Parser?.ParserType.Name);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error handling file parsed event for {FilePath}", e.FilePath);
            }
        }

        private void OnParseFailed(object? sender, FileParseFailedEventArgs e)
        {
            // Fire and forget async operation
            _ = HandleParseFailedAsync(e);
        }

        /// <summary>
        /// This also has no await, so it runs synchronously on the raising thread. e.Exception is
        /// null when the parse result carried no exception, and the log call accepts a null
        /// exception.
        /// </summary>
        private async Task HandleParseFailedAsync(FileParseFailedEventArgs e)
        {
            try
            {
                var fileName = Path.GetFileName(e.FilePath);

                _logger.LogError(e.Exception, "Failed to parse file: {FilePath}. Error: {ErrorMessage}",
                    e.FilePath, e.ErrorMessage);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error handling parse failed event for {FilePath}", e.FilePath);
            }
        }
        #endregion

        #region IJobDataListener
        public async Task OnJobDataChangedAsync(JobDataChangedEventArgs e)
        {

            // Start returns early when the service is already active, so repeated load events keep
            // a single subscription. After Dispose, Start throws ObjectDisposedException, which is
            // not caught here and reaches the caller.
            if (e.ChangeType == JobDataChangeType.JobLoaded)
            {
                // Start parsing when job is loaded
                _fileChangeParsingService.Start();
                _logger.LogInformation("File change parsing started for job");
            }
            else if (e.ChangeType == JobDataChangeType.JobClosed)
            {
                // Stop parsing when job is closed
                _fileChangeParsingService.Stop();
                // Stop returns early when the service is not active, so a close without a prior
                // load changes nothing.
                _logger.LogInformation("File change parsing stopped for job closure");
            }

            await Task.CompletedTask;
        }
        #endregion

        #region IDisposable
        /// <summary>
        /// Disposes the FileChangeParsingManager and unsubscribes from events
        /// </summary>
        public void Dispose()
        {
            // Events are detached before the service is disposed, and the service's own Dispose
            // calls Stop to end its subscriptions. Exceptions are logged only.
            try
            {
                // Unsubscribe from job data events
                _jobDataService.UnSubscribe(this);

                // Unsubscribe from parsing events
                _fileChangeParsingService.FileParsed -= OnFileParsed;
                _fileChangeParsingService.ParseFailed -= OnParseFailed;

                // Dispose the service
                _fileChangeParsingService?.Dispose();
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error occurred during FileChangeParsingManager disposal");
            }
        }
        #endregion
    }
}
