/*
 * Keeps one folder watcher in step with the open job. Each job-load event stops the current
 * watcher, and if the settings flag allows it and the job has a folder path, reconfigures the
 * watcher for that folder and starts it. A job-close event only stops it. Watcher errors are
 * logged and followed by a stop, then a restart one second later on a pool thread, unless the job
 * loads or closes or the manager is disposed first. The constructor
 * subscribes to the job data service and the watcher's error event, and Dispose removes both
 * subscriptions and disposes the watcher.
 */
using Microsoft.Extensions.Logging;

namespace BraleRa.Wpf.Services.FolderWatcher
{
    /// <summary>
    /// Manages the lifecycle of JobFolderWatcher based on JobDataService events
    /// </summary>
    public class JobFolderWatcherManager : IJobFolderWatcherManager, IJobDataListener
    {
        #region Data members
        /// <summary>
        /// Dispose disposes this watcher, so the manager acts as its owner. The same instance is
        /// stopped, reconfigured and restarted for every job rather than replaced.
        /// </summary>
        private readonly IJobFolderWatcher _jobFolderWatcher;
        private readonly IJobDataService _jobDataService;
        private readonly ILogger<JobFolderWatcherManager> _logger;
        /// <summary>
        /// Its EnableFileWatcher flag is read on every job-load event rather than cached here.
        /// </summary>
        private readonly ISolrifenSettingService _solrifenSettingService;
        private int _restartGeneration;
        #endregion

        #region Properties
        public bool IsWatching => _jobFolderWatcher.IsWatching;
        #endregion

        #region Constructor

        public JobFolderWatcherManager(
            IJobFolderWatcher jobFolderWatcher,
            IJobDataService jobDataService,
            ILogger<JobFolderWatcherManager> logger,
            ISolrifenSettingService solrifenSettingService)
        {
            _jobFolderWatcher = jobFolderWatcher ?? throw new ArgumentNullException(nameof(jobFolderWatcher));
            _jobDataService = jobDataService ?? throw new ArgumentNullException(nameof(jobDataService));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _solrifenSettingService = solrifenSettingService ?? throw new ArgumentNullException(nameof(solrifenSettingService));

            // Subscribe to job data events
            _jobDataService.Subscribe(this);

            // Subscribe to watcher error events
            _jobFolderWatcher.WatcherError += OnWatcherError;
        }
        #endregion

        #region Data Methods
        private void OnWatcherError(object? sender, ErrorEventArgs e)
        {
            _logger.LogError(e.GetException(),
                "File system watcher error occurred. Job: {JobLogicalId}, Path: {Path}",
                _jobFolderWatcher.JobLogicalId, _jobFolderWatcher.Path);

            // Attempt to restart the watcher after a delay
            TryRestartWatcher();
        }

        private void TryRestartWatcher()
        {
            // An empty path means the watcher holds no folder, so nothing is stopped or restarted.
            // The delayed task is not awaited, so this method returns before the restart runs. The
            // outer catch therefore covers only the stop and the scheduling, and a failed restart
            // is reported only by the inner catch.
            try
            {
                // Only restart if we have a valid configuration
                if (!string.IsNullOrEmpty(_jobFolderWatcher.Path))
                {
                    _logger.LogInformation("Attempting to restart file watcher for path: {Path}", _jobFolderWatcher.Path);

                    // Stop current watcher
                    _jobFolderWatcher.StopWatching();

                    // Small delay before restart to avoid immediate re-occurrence
                    var generation = Volatile.Read(ref _restartGeneration);
                    Task.Delay(1000).ContinueWith(_ =>
                    {
                        try
                        {
                            if (Volatile.Read(ref _restartGeneration) != generation)
                                return;
                            // No Configure call is made here, so StartWatching runs on whatever
                            // configuration the watcher has at that moment.
                            _jobFolderWatcher.StartWatching();
                            _logger.LogInformation("File watcher successfully restarted for path: {Path}", _jobFolderWatcher.Path);
                        }
                        catch (Exception ex)
                        {
                            _logger.LogError(ex, "Failed to restart file watcher for path: {Path}", _jobFolderWatcher.Path);
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error occurred while trying to restart file watcher");
            }
        }
        #endregion

        #region IJobDataListener

        public async Task OnJobDataChangedAsync(JobDataChangedEventArgs e)
        {
            // Only JobLoaded and JobClosed are acted on. Any other change type falls through to
            // the final await and does nothing.
            if (e.ChangeType == JobDataChangeType.JobLoaded)
            {
                // A null folder path becomes empty and fails the whitespace check below, so no
                // watcher is started. FolderId is null when the service has no Data.
                var folderPath = _jobDataService.FolderPath ?? string.Empty;
                var jobLogicalId = _jobDataService.JobLogicalId;
                var folderId = _jobDataService.Data?.FolderId;

                // Stop any existing watcher first
                Interlocked.Increment(ref _restartGeneration);
                _jobFolderWatcher.StopWatching();

                // Check if file watcher is enabled in settings
                if (!_solrifenSettingService.Settings.EnableFileWatcher)
                {
                    // The stop above comes before this check, so with the setting off no watcher
                    // is left running on the previous job's folder after a new load.
                    _logger.LogInformation("File watcher is disabled in the SolrifenSettings file.");
                    return;
                }

                // Ensure we have a valid path
                if (!string.IsNullOrWhiteSpace(folderPath))
                {
                    try
                    {
                        // If Configure or StartWatching throws, the error is logged and not
                        // rethrown to the job data service. The job then stays open without a
                        // watcher.
                        _jobFolderWatcher.Configure(folderPath, "*", jobLogicalId, folderId);
                        _jobFolderWatcher.StartWatching();

                        _logger.LogInformation("File watcher started for job: {JobLogicalId}, Path: {Path}",
                            jobLogicalId, folderPath);
                    }
                    catch (Exception ex)
                    {
                        _logger.LogError(ex, "Failed to start file watcher for job: {JobLogicalId}, Path: {Path}",
                            jobLogicalId, folderPath);
                    }
                }
            }
            else if (e.ChangeType == JobDataChangeType.JobClosed)
            {
                // Stop watching when job is closed
                Interlocked.Increment(ref _restartGeneration);
                try
                {
                    _jobFolderWatcher.StopWatching();
                    _logger.LogInformation("File watcher stopped for job closure");
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, "Error occurred while stopping file watcher");
                }
            }

            // Nothing is awaited before this point, so the returned task is already complete when
            // the method returns.
            await Task.CompletedTask;
        }

        #endregion

        #region IDisposable
        /// <summary>
        /// Disposes the JobFolderWatcherManager and unsubscribes from events
        /// </summary>
        public void Dispose()
        {
            // Job events are unsubscribed first so no later load can start the watcher again. The
            // error handler is detached before disposal so an error raised while disposing does
            // not schedule a restart. Any exception is logged, not rethrown.
            try
            {
                Interlocked.Increment(ref _restartGeneration);
                // Unsubscribe from job data events
                _jobDataService.UnSubscribe(this);

                // Unsubscribe from watcher error events
                _jobFolderWatcher.WatcherError -= OnWatcherError;

                // Dispose the watcher
                _jobFolderWatcher?.Dispose();
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error occurred during JobFolderWatcherManager disposal");
            }
        }
        #endregion
    }
}
