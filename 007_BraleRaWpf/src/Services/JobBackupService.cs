/*
 * Backs up the top-level files of the currently open job folder into a new timestamped folder
 * under the configured backup location, working on a thread-pool task. The source path comes from
 * the job data service and the destination root from the settings service. It returns a status
 * with the names of files that could not be copied. Per-file errors give PartialSuccess, while
 * errors outside the copy loop give Failed. When no backup location is set, nothing is copied and
 * the result stays Failed.
 */
using System.IO;
using BraleRa.Wpf.Enums;
using Microsoft.Extensions.Logging;

namespace BraleRa.Wpf.Services;

/// <summary>
/// Provides functionality for performing, validating, and logging backups of job data.
/// </summary>
/// <remarks>
/// JobBackupService is typically used to create recoverable copies of job data before making
/// potentially destructive changes.
/// </remarks>
public class JobBackupService(
	IJobDataService jobDataService,
	ISolrifenSettingService solrifenSettingService,
	ILogger<JobBackupService> logger) : IJobBackupService
{
	private readonly ILogger<JobBackupService> _logger = logger
		?? throw new ArgumentNullException(nameof(logger));
	private readonly IJobDataService _jobDataService = jobDataService
		?? throw new ArgumentNullException(nameof(jobDataService));
	private readonly ISolrifenSettingService _solrifenSettingService = solrifenSettingService
		?? throw new ArgumentNullException(nameof(solrifenSettingService));

	public async Task<(BackupStatus, List<string>)> BackupAsync(string jobNumber, string customerName, CancellationToken ct = default)
	{
		// If the token is cancelled before the work starts, the returned task is cancelled.
		// Cancellation thrown inside the body is caught below and returned as Failed.
		return await Task.Run(() =>
		{
			List<string> errorFiles = [];
			BackupStatus result = BackupStatus.Failed;

			try
			{
				int filesCopied = 0;
				List<string> errorMessages = [];

				// Create backup folder structure
				string jobFolderName = jobNumber + '_' + customerName;
				string dateTimePart = DateTime.Now.ToString("yyyyMMdd_HHmmss");
				// For job "1234" and customer "Acme" this gives "1234_Acme-yyyyMMdd_HHmmss", with
				// the current local time filled in.
				string backupFolderName = $"{jobFolderName}-{dateTimePart}";

				ct.ThrowIfCancellationRequested();

				// Get source folder
				string sourceFolder = _jobDataService.FolderPath!;
				if (string.IsNullOrEmpty(sourceFolder))
				{
					LogBackup(jobFolderName, null, 0, false, $"No folder path set for job {jobFolderName}.");
					return (BackupStatus.Failed, errorFiles);
				}

				// Validate source folder exists
				if (!Directory.Exists(sourceFolder))
				{
					LogBackup(jobFolderName, null, 0, false, $"Source folder not found: {sourceFolder}");
					return (BackupStatus.Failed, errorFiles);
				}

				// Get all files in source directory
				string[] filePaths = Directory.GetFiles(sourceFolder);

				// GetFiles lists only the folder's own files, not its subfolders.
				ct.ThrowIfCancellationRequested();

				if (_solrifenSettingService.Settings.BackupLocation is not null)
				{
					// Create main backup destination folder
					string backupDestinationPath = Path.Combine(_solrifenSettingService.Settings.BackupLocation, backupFolderName);

					int copyVersion = 1;
					// Picks an unused name by adding a suffix: if the base name exists, it tries
					// "_1", then "_2", and so on.
					while (Directory.Exists(backupDestinationPath))
					{
						backupDestinationPath = Path.Combine(_solrifenSettingService.Settings.BackupLocation, $"{backupFolderName}_{copyVersion++}");
					}

					Directory.CreateDirectory(backupDestinationPath);

					foreach (string sourceFilePath in filePaths)
					{
						ct.ThrowIfCancellationRequested();

						string fileName = Path.GetFileName(sourceFilePath);

						try
						{
							// A file deleted after the listing is skipped without being counted or
							// reported.
							if (File.Exists(sourceFilePath))
							{
								string destinationFilePath = Path.Combine(backupDestinationPath, fileName);
								// Because the destination folder was just created, overwrite:
								// false only matters if the same file name comes up twice.
								File.Copy(sourceFilePath, destinationFilePath, overwrite: false);
								filesCopied++;
							}
						}
						catch (UnauthorizedAccessException ex)
						{
							string msg = $"Permission denied copying file: {fileName}";
							errorMessages.Add(msg);
							_logger.LogWarning(ex, msg);

							// Files not copied are reported back to the caller.
							errorFiles.Add(fileName);
						}
						catch (Exception ex)
						{
							string msg = $"Failed to copy file: {fileName}";
							errorMessages.Add(msg);
							_logger.LogWarning(ex, msg);

							errorFiles.Add(fileName);
						}
					}

					// Success only depends on the absence of errors, so an empty source folder
					// reports Success with 0 files.
					bool success = errorMessages.Count == 0;

					LogBackup(jobFolderName, backupDestinationPath, filesCopied, success, string.Join("; ", errorMessages));

					if (success)
					{
						result = BackupStatus.Success;

						_logger.LogInformation("Backup successful. {Copied} files copied to {Path}",
							filesCopied, backupDestinationPath);
					}
					else
					{
						// PartialSuccess is returned even when every file failed.
						result = BackupStatus.PartialSuccess;

						_logger.LogWarning("Backup completed with errors. {Copied} files copied to {Path}. Errors: {Errors}",
							filesCopied, backupDestinationPath, string.Join("; ", errorMessages));
					}
				}
			}
			catch (Exception ex)
			{
				// errorFiles may already hold names collected before the exception and is still
				// returned.
				_logger.LogError(ex, "Backup failed.");

				result = BackupStatus.Failed;
			}

			return (result, errorFiles);
		}, ct);
	}

	/// <summary>
	/// Logs information about a backup operation, including the folder name, destination path, number of files copied, success status, and any error details.
	/// </summary>
	private void LogBackup(string jobFolderName, string? destinationPath, int fileCount, bool success, string? errorMessage = null)
	{
		// The Errors part is added only when an error text is given and is not empty.
		string message = !string.IsNullOrEmpty(errorMessage)
			? $"Backup Log: Folder Name={jobFolderName}, Path={destinationPath}, Files={fileCount}, Success={success}, Time={DateTime.Now}, Errors={errorMessage}"
			: $"Backup Log: Folder Name={jobFolderName}, Path={destinationPath}, Files={fileCount}, Success={success}, Time={DateTime.Now}"
			;

		_logger.LogInformation(message);
	}
}
