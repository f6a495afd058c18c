using System.IO;
using ALTENOR.Common.Dto;
using ALTENOR.Common.Enums;
using ALTENOR.Common.Helpers;
using Microsoft.Extensions.Logging;
using BraleRa.Wpf.Model;

namespace BraleRa.Wpf.Services;

public class JobDataChangedEventArgs(JobDataChangeType changeType) : EventArgs
{
	public JobDataChangeType ChangeType { get; } = changeType;
}

public class JobDataService(
	IHttpService httpService,
	ISolrifenSettingService solrifenSettingsService,
	ILogger<JobDataService> logger) : IJobDataService
{
	private readonly List<IJobDataListener> _listeners = [];
	private readonly IHttpService _httpService = httpService
		?? throw new ArgumentNullException(nameof(httpService));
	private readonly ISolrifenSettingService _solrifenSettingsService = solrifenSettingsService
		?? throw new ArgumentNullException(nameof(solrifenSettingsService));
	private JobDataModel? _data;
	private string? _folderPath;
	private Guid? _jobLogicalId;
	private readonly ILogger<JobDataService> _logger = logger;

	/// <summary>
	/// Gets the currently loaded job data, or <see langword="null"/> when no job is opened.
	/// </summary>
	/// <value>
	/// An instance of <see cref="JobDataModel"/> containing the loaded job data, or <see
	/// langword="null"/> if no job data is available.
	/// </value>
	public JobDataModel? Data
	{
		get => _data;
	}

	/// <summary>
	/// Gets the root folder path for the currently opened job folder.
	/// </summary>
	/// <remarks>
	/// The path is the directory containing data, QTO, and drawing files,
	/// selected via <see cref="UploadJobAsync"/> or <see cref="OpenJobAsync"/>.
	/// Returns <see langword="null"/> when no job is open.
	/// </remarks>
	public string? FolderPath
	{
		get => _folderPath;
	}

	public Guid? JobLogicalId
	{
		get => _jobLogicalId;
	}

	/// <summary>
	/// Registers the specified listener to receive job data change notifications.
	/// </summary>
	/// <param name="listener">The <see cref="IJobDataListener"/> instance to subscribe. Cannot be <see
	/// langword="null"/>.</param>
	/// <exception cref="ArgumentNullException">Thrown if <paramref name="listener"/> is <see langword="null"/>.</exception>
	public void Subscribe(IJobDataListener listener)
	{
		if (listener == null)
		{
			throw new ArgumentNullException(nameof(listener));
		}

		if (!_listeners.Contains(listener))
		{
			_listeners.Add(listener);
		}
	}

	/// <summary>
	/// Removes the specified listener from the list of active listeners.
	/// </summary>
	/// <remarks>If the specified listener is not currently registered, the method returns without making
	/// changes.</remarks>
	/// <param name="listener">The listener to be unsubscribed. Cannot be <see langword="null"/>.</param>
	/// <exception cref="ArgumentNullException">Thrown if <paramref name="listener"/> is <see langword="null"/>.</exception>
	public void UnSubscribe(IJobDataListener listener)
	{
		if (listener == null)
		{
			throw new ArgumentNullException(nameof(listener));
		}

		if (_listeners.Contains(listener))
		{
			_listeners.Remove(listener);
		}
	}

	private async Task NotifyJobDataChangedAsync(JobDataChangeType changeType)
	{
		JobDataChangedEventArgs args = new(changeType);
		List<Exception> exceptions = [];

		// Iterates over a copy so a listener can subscribe or unsubscribe while being notified
		// without breaking the loop.
		foreach (IJobDataListener listener in _listeners.ToList())
		{
			try
			{
				await listener.OnJobDataChangedAsync(args);
			}
			catch (Exception ex)
			{
				_logger.LogError(ex,
					"Listener {Listener} threw while handling {ChangeType}",
					listener.GetType().FullName, changeType);
				exceptions.Add(ex);
			}
		}

		// Every listener is called even when an earlier one throws; all failures are then raised
		// together, after the change has already taken effect.
		if (exceptions.Count > 0)
		{
			throw new AggregateException(
				$"One or more listeners failed during {changeType}.", exceptions);
		}
	}

	/// <summary>
	/// Uploads the specified job and initializes job data for the given folder. 
	/// </summary>
	/// <remarks>
	/// To safely attempt folder creation
	/// use this method when there is a high chance that the job has not been initialized yet.
	/// </remarks>
	public async Task UploadJobAsync(string folderPath)
	{
		try
		{
			await LoadAndPrepareJobDataAsync(folderPath);

			// FolderId is non-empty here only if the server already has a folder for this job, so
			// an upload is refused rather than creating a second folder.
			if (!string.IsNullOrEmpty(_data!.FolderId))
			{
				throw new InvalidOperationException(
					$"Job {_data.DealerCode}{_data.JobNumber} already uploaded. " +
					"Must use Open Job instead.");
			}

			// create new folder
			FolderDto uploadResult = await _httpService.PostAsync<FolderDto>(
				"folder", new FolderCreateDto(Path.GetFileName(folderPath), _jobLogicalId!.Value));

			// The server folder id is stored before persisting, so the saved current job folder
			// points at the folder just created.
			_data.FolderId = uploadResult.Id.ToString();

			await PersistJobDataAndNotifyInitializationAsync();
		}
		catch
		{
			// Any failure, including a listener AggregateException raised after settings were
			// saved, leaves the service with no open job.
			ClearJobData();
			throw;
		}
	}

	/// <summary>
	/// Opens the specified job and initializes job data for the given folder. 
	/// </summary>
	/// <remarks>To safely open the job
	/// use this method when there is a high chance that the job has already been initialized.</remarks>
	public async Task OpenJobAsync(string folderPath)
	{
		try
		{
			await LoadAndPrepareJobDataAsync(folderPath);

			await PersistJobDataAndNotifyInitializationAsync();
		}
		catch
		{
			// Same reset as upload: a failed open never leaves a partly loaded job.
			ClearJobData();
			throw;
		}
	}

	/// <summary>
	/// Loads job data from the specified folder and prepares it for further operations.
	/// </summary>
	/// <param name="folderPath">The path to the folder containing the job data. Must be a valid directory</param>
	/// <exception cref="DirectoryNotFoundException">Thrown if folderPath is not found</exception>
	/// <exception cref="InvalidOperationException">Thrown if job not found on server</exception>
	private async Task LoadAndPrepareJobDataAsync(string folderPath)
	{
		// Order matters: the path must be set before parsing its name, parsing yields the dealer
		// code and number for the id lookup, and the id is needed to look for an existing folder.
		PopulateFolderPath(folderPath);
		InitializeJobDataFromFolder();
		_jobLogicalId = null;
		await GetJobLogicalIdAsync();
		await TrySetExistingFolderIdAsync();
	}

	/// <summary>
	/// Persists job data and notifies all subscribers that initialization has completed.
	/// </summary>
	/// <remarks>Call this method after initializing job data to ensure that the latest state is saved and
	/// all registered listeners are informed of the change. All subscribers registered to receive job data
	/// initialization notifications will be informed when this method completes.</remarks>
	/// <returns>A task that represents the asynchronous operation of saving the job and notifying initialization subscribers.</returns>
	private async Task PersistJobDataAndNotifyInitializationAsync()
	{
		await SaveSolrifenSettingsAsync(_folderPath!, _data!);
		// JobLoaded builds the tabs, watcher and parser; JobOpened then starts the folder sync.
		await NotifyJobDataChangedAsync(JobDataChangeType.JobLoaded);
		await NotifyJobDataChangedAsync(JobDataChangeType.JobOpened);
	}

	/// <summary>
	/// Sets the current folder path to the specified directory.
	/// </summary>
	/// <remarks>Use this method to update the working directory for subsequent operations that depend on the
	/// current folder path.</remarks>
	/// <param name="folderPath">The path to the folder to set as current. Must be a valid, existing directory.</param>
	/// <exception cref="DirectoryNotFoundException">Thrown if folderPath is not found.</exception>
	private void PopulateFolderPath(string folderPath)
	{
		if (!Directory.Exists(folderPath))
		{
			throw new DirectoryNotFoundException(folderPath);
		}

		_folderPath = folderPath;
	}

	/// <summary>
	/// Asynchronously ensures that the job identifier is initialized for the current job data.
	/// </summary>
	/// <remarks>This method sends a request to retrieve the job identifier if it is not already set. It should
	/// be called before any operations that require the job identifier to be available.</remarks>
	/// <returns>A task that represents the asynchronous operation. The task completes when the job identifier has been
	/// initialized.</returns>
	/// <exception cref="InvalidOperationException">Thrown if job not found on server. It usually means that the folder named has the wrong jobNumber</exception>
	private async Task GetJobLogicalIdAsync()
	{
		// No request is made when an id is already held; loading a job or ClearJobData resets it.
		if (_jobLogicalId.HasValue)
		{
			return;
		}

		// The doubled braces put literal {dealerCode} and {number} placeholders in the string,
		// which the Replace calls then fill in.
		Guid? jobLogicalId =
			await _httpService.GetAsync<Guid?>($"joblogicalid?dealerCode={{dealerCode}}&number={{number}}"
				.Replace("{dealerCode}", _data!.DealerCode)
				.Replace("{number}", _data.JobNumber));

		_jobLogicalId = jobLogicalId;

		if (!_jobLogicalId.HasValue)
		{
			throw new InvalidOperationException(
				$"Could not find job {_data!.JobNumber} on server. Check the folder name.");
		}
	}

	private async Task TrySetExistingFolderIdAsync()
	{
		try
		{
			// Nothing to look up without a job id, and a folder id that is already known is kept.
			if (!_jobLogicalId.HasValue || !string.IsNullOrEmpty(_data!.FolderId))
			{
				return;
			}

			// The cheap existence check runs first; the full folder list is fetched only when it
			// reports a folder.
			bool exists = await _httpService.HeadExistsAsync(
				$"folder/existsbyjob/{{jobLogicalId}}"
				.Replace("{jobLogicalId}", _jobLogicalId.ToString()));

			if (exists)
			{
				IEnumerable<FolderJobInfoDto> folders =
					await _httpService.GetAsync<IEnumerable<FolderJobInfoDto>>($"folders");

				FolderJobInfoDto? folder = folders?.FirstOrDefault(f =>
					f.JobInfoDto?.JobLogicalId == _jobLogicalId);

				if (folder != null && folder.JobInfoDto?.CloudFolderId != null)
				{
					_data.FolderId = folder.JobInfoDto.CloudFolderId.ToString();

					_logger.LogInformation(
						$"Found existing folder for job {_data.JobNumber} with FolderId: {_data.FolderId}"
					);
				}
			}
		}
		catch (Exception ex)
		{
			_logger.LogWarning(ex,
				$"Failed to check for existing folder for job {_data.JobNumber}"
			);
			throw;
		}
	}

	/// <summary>
	/// Closes the current job asynchronously and clears related data and settings.
	/// </summary>
	/// <remarks>Call this method to safely end the current job session and release associated resources.
	/// The method ensures that all relevant data is cleared and settings are updated before completion. This
	/// operation should be awaited to ensure proper resource cleanup and notification to all registered listeners.</remarks>
	public async Task CloseAsync()
	{
		ClearJobData();

		// Persisted as "no current job" before listeners hear about the close.
		_solrifenSettingsService.Settings.CurrentJobFolder = null;
		await _solrifenSettingsService.SaveAsync();
		await NotifyJobDataChangedAsync(JobDataChangeType.JobClosed);
	}

	private async Task SaveSolrifenSettingsAsync(string fullPath, JobDataModel jobData)
	{
		if (string.IsNullOrEmpty(fullPath))
		{
			return;
		}

		string folderName = new DirectoryInfo(fullPath).Name;

		IList<string> recentlyUsedFolders = _solrifenSettingsService.Settings.RecentlyUsedFolders;
		// Moves the folder to the front without duplicating it, e.g. [A, B, C] opened with C
		// becomes [C, A, B].
		recentlyUsedFolders.Remove(folderName);
		recentlyUsedFolders.Insert(0, folderName);

		// Keeps at most 20 entries; index 20 is the oldest one past the limit.
		while (recentlyUsedFolders.Count > 20)
		{
			recentlyUsedFolders.RemoveAt(20);
		}

		// The current job folder is only replaced when a server folder id is known; new Guid
		// throws FormatException if the id is not a GUID string.
		if (!string.IsNullOrEmpty(jobData.FolderId))
		{
			// A case-sensitive substring test on the full path decides the sold type.
			SoldType soldType = fullPath.Contains(Infrastructure.Constants.RaldemexSold)
				? SoldType.Sold
				: SoldType.NotSold;

			_solrifenSettingsService.Settings.CurrentJobFolder = new CurrentOpenedJobFolder
			{
				FolderId = new Guid(jobData.FolderId),
				Name = folderName,
				SoldType = soldType
			};
		}

		await _solrifenSettingsService.SaveAsync();
	}

	private void InitializeJobDataFromFolder()
	{
		(string dealerCode, string jobNumber, string customerName) =
			JobFolderHelper.Parse(Path.GetFileName(_folderPath)!);

		_data = new JobDataModel
		{
			DealerCode = dealerCode,
			JobNumber = jobNumber,
			CustomerName = customerName,
		};
	}

	/// <summary>
	/// With no job loaded the URL is dropped and no notification is sent.
	/// </summary>
	public async Task SetPoUrlAsync(string url)
	{
		if (Data is null)
		{
			return;
		}

		Data.SheetsPoUrl = url;
		await NotifyJobDataChangedAsync(JobDataChangeType.PropertiesChanged);
	}

	public async Task SetBomUrlAsync(string url)
	{
		if (Data is null)
		{
			return;
		}

		Data.SheetsBomUrl = url;
		await NotifyJobDataChangedAsync(JobDataChangeType.PropertiesChanged);
	}

	public async Task SetAsmUrlAsync(string url)
	{
		if (Data is null)
		{
			return;
		}

		Data.SheetsAsmUrl = url;
		await NotifyJobDataChangedAsync(JobDataChangeType.PropertiesChanged);
	}

	private void ClearJobData()
	{
		_data = null;
		_folderPath = null;
		_jobLogicalId = null;
	}
}
