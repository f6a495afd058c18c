/*
 * Watches a configured folder tree for file changes, drops names the whitelist service rejects,
 * and republishes the rest as Prism events tagged with the job id and folder id. Configure must
 * run before StartWatching, and StopWatching or Dispose tears the watcher down and cancels pending
 * notifications. Each watcher event is debounced: it starts a 500 ms one-shot timer keyed by
 * change type and path. A repeat under the same key replaces that timer, so only the last event of
 * a burst is published, and it is published on a timer thread. The timer dictionary is shared
 * between watcher threads and timer callbacks and is guarded by one lock, and failures are raised
 * through WatcherError.
 */
using BraleRa.Wpf.Model.FolderWatcher;
using ALTENOR.Common.Services;
using Prism.Events;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Security.AccessControl;

namespace BraleRa.Wpf.Services.FolderWatcher;

/// <summary>
/// Service for watching job folders and publishing file system events.
/// Provides debounced file system change notifications for UI responsiveness.
/// </summary>
public class JobFolderWatcher : IJobFolderWatcher, IDisposable
{
    /// <summary>
    /// Null until StartWatching creates it, and null again after StopWatching disposes it.
    /// </summary>
    private FileSystemWatcher? _watcher;
    private readonly IEventAggregator _eventAggregator;

    // Debounce timers for each file path
    private readonly ConcurrentDictionary<string, System.Threading.Timer> _debounceTimers = new();
    /// <summary>
    /// Makes the remove-then-replace in DebounceEvent and the check-then-remove in the timer
    /// callbacks atomic; the concurrent dictionary on its own only makes single operations atomic.
    /// </summary>
    private readonly object _lock = new object();
    /// <summary>
    /// A new event under the same key within this window restarts the wait, so a steady stream of
    /// events publishes nothing until it pauses for 500 ms.
    /// </summary>
    private readonly TimeSpan _debounceDelay;
    private readonly IFileSyncWhitelistService _fileSyncWhitelistService;

    public string Path { get; private set; } = string.Empty;
    public string Filter { get; private set; } = "*";
    public Guid? JobLogicalId { get; private set; }
    public string? FolderId { get; private set; }
    /// <summary>
    /// StartWatching checks this so it does not create a second watcher while one is running.
    /// </summary>
    public bool IsWatching => _watcher?.EnableRaisingEvents == true;

    public event ErrorEventHandler? WatcherError;

    public JobFolderWatcher(IEventAggregator eventAggregator, IFileSyncWhitelistService fileSyncWhitelistService)
    {
        _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
        _fileSyncWhitelistService = fileSyncWhitelistService ?? throw new ArgumentNullException(nameof(fileSyncWhitelistService));
        _debounceDelay = TimeSpan.FromMilliseconds(500);
    }

    /// <summary>
    /// Only stores settings. A running watcher keeps its old path and filter until StopWatching and
    /// StartWatching are called again. A null filter falls back to "*", and a null path throws.
    /// </summary>
    public void Configure(string path, string filter = "*", Guid? jobLogicalId = null, string? folderId = null)
    {
        Path = path ?? throw new ArgumentNullException(nameof(path));
        Filter = filter ?? "*";
        JobLogicalId = jobLogicalId;
        FolderId = folderId;
    }

    public void StartWatching()
    {
        if (string.IsNullOrWhiteSpace(Path))
        {
            throw new InvalidOperationException("Path must be configured before starting the watcher. Call Configure() first.");
        }

        if (IsWatching)
            return;

        // IncludeSubdirectories reports changes in nested folders too, and the NotifyFilter flags
        // make Changed fire for size, write-time and creation-time changes as well as for name
        // changes.
        _watcher = new FileSystemWatcher(Path, Filter)
        {
            NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Size | NotifyFilters.LastWrite | NotifyFilters.CreationTime,
            IncludeSubdirectories = true,
            EnableRaisingEvents = true
        };

        // Subscribe to file system events
        _watcher.Changed += OnFileSystemEvent;
        _watcher.Created += OnFileSystemEvent;
        _watcher.Deleted += OnFileSystemEvent;
        _watcher.Renamed += OnRenamed;
        _watcher.Error += OnError;
    }

    public void StopWatching()
    {
        if (_watcher != null)
        {
            // Stops new events first so none arrive while the handlers are detached and the
            // watcher is disposed.
            _watcher.EnableRaisingEvents = false;

            // Unsubscribe from events
            _watcher.Changed -= OnFileSystemEvent;
            _watcher.Created -= OnFileSystemEvent;
            _watcher.Deleted -= OnFileSystemEvent;
            _watcher.Renamed -= OnRenamed;
            _watcher.Error -= OnError;

            _watcher.Dispose();
            _watcher = null;
        }

        // Clear any pending debounce timers
        ClearAllDebounceTimers();
    }

    /// <summary>
    /// The key includes the change type, so a Created followed by a Changed on the same file
    /// publishes both. Three Changed events on one file within 500 ms publish once, 500 ms after
    /// the last. The closure captures the latest event args, so the published data comes from the
    /// final event of the burst.
    /// </summary>
    private void OnFileSystemEvent(object sender, FileSystemEventArgs e)
    {
        if (!_fileSyncWhitelistService.IsFileWatchable(e.Name ?? String.Empty))
        {
            return;
        }

        try
        {
            var eventKey = $"{e.ChangeType}:{e.FullPath}";
            DebounceEvent(eventKey, () => PublishFileSystemEvent(e));
        }
        catch (Exception ex)
        {
            WatcherError?.Invoke(sender, new ErrorEventArgs(ex));
        }
    }

    /// <summary>
    /// Passes if either the old or the new name is watchable, so renaming a file into or out of a
    /// watched name is still published.
    /// </summary>
    private void OnRenamed(object sender, RenamedEventArgs e)
    {
        bool oldNameHasWhitelistedExtension = _fileSyncWhitelistService.IsFileWatchable(e.OldName ?? string.Empty);
        bool newNameHasWhitelistedExtension = _fileSyncWhitelistService.IsFileWatchable(e.Name ?? string.Empty);
        
        if (!oldNameHasWhitelistedExtension && !newNameHasWhitelistedExtension)
        {
            return;
        }
        
        try
        {
            var eventKey = $"Renamed:{e.OldFullPath}->{e.FullPath}";
            DebounceEvent(eventKey, () => PublishRenamedEvent(e));
        }
        catch (Exception ex)
        {
            WatcherError?.Invoke(sender, new ErrorEventArgs(ex));
        }
    }

    /// <summary>
    /// Disposes any pending timer for the key so its action never runs, then schedules a one-shot
    /// timer with an infinite period that removes its own entry and runs the action.
    /// </summary>
    private void DebounceEvent(string key, Action eventAction)
    {
        lock (_lock)
        {
            // Remove existing timer if it exists
            if (_debounceTimers.TryRemove(key, out var existingTimer))
            {
                existingTimer.Dispose();
            }

            // Create new timer
            System.Threading.Timer? timer = null;
            // timer is declared before it is assigned so the callback can compare the dictionary
            // entry with its own instance.
            timer = new System.Threading.Timer(state =>
            {
                try
                {
                    // Removes the entry only if it is still this timer; if a newer event already
                    // replaced it, the newer entry is left alone. The action then runs outside the
                    // lock, so publishing does not block incoming events.
                    lock (_lock)
                    {
                        // Remove timer since it's about to fire, unless a newer event has replaced it
                        if (_debounceTimers.TryGetValue(key, out var current) && ReferenceEquals(current, timer))
                        {
                            _debounceTimers.TryRemove(key, out _);
                            current.Dispose();
                        }
                    }

                    // Execute the event action
                    eventAction();
                }
                catch (Exception ex)
                {
                    WatcherError?.Invoke(this, new ErrorEventArgs(ex));
                }
            }, null, _debounceDelay, System.Threading.Timeout.InfiniteTimeSpan);

            // Stored while the lock is still held, and the callback takes the same lock, so even a
            // timer that fires early finds its own entry.
            _debounceTimers[key] = timer;
        }
    }

    /// <summary>
    /// The directory comes from the full path, while Name stays relative to the watched root, so
    /// for a nested file it includes the subfolder.
    /// </summary>
    private void PublishFileSystemEvent(FileSystemEventArgs e)
    {
        var args = new JobFileSystemEventArgs(
            e.ChangeType,
            System.IO.Path.GetDirectoryName(e.FullPath) ?? string.Empty,
            e.Name ?? string.Empty,
            JobLogicalId,
            FolderId);
        
        // Publishes on the timer thread, not the UI thread.
        _eventAggregator.GetEvent<JobFileChangePubSubEvent>().Publish(args);
    }

    private void PublishRenamedEvent(RenamedEventArgs e)
    {
        var args = new JobFileRenamedEventArgs(e, JobLogicalId, FolderId);
        _eventAggregator.GetEvent<JobFileRenamedPubSubEvent>().Publish(args);
    }

    /// <summary>
    /// Disposes every pending timer so no queued notification publishes after stopping.
    /// </summary>
    private void ClearAllDebounceTimers()
    {
        lock (_lock)
        {
            foreach (var timer in _debounceTimers.Values)
            {
                timer.Dispose();
            }
            _debounceTimers.Clear();
        }
    }

    internal void OnError(object sender, ErrorEventArgs e)
    {
        WatcherError?.Invoke(sender, e);
    }

    /// <summary>
    /// Repeated calls tear nothing down again, because StopWatching skips the watcher teardown once
    /// the watcher is null.
    /// </summary>
    public void Dispose()
    {
        StopWatching();
    }
}
