/*
 * Opens a job the ways the shell offers: a portal folder picked by id (Open Job, Job Board) or by
 * name (Open Recent) is looked up in GET "folders", refused when another user owns it, filled with
 * its whitelisted files (GET "folder/{id}") and downloaded by the online folder selection into
 * C:\RALDEMEX_SOLD or C:\RALDEMEX_ESTIMATING; the local folder is then opened through the job data
 * service, whose JobLoaded / JobOpened start the tabs, watcher and sync. An upload posts the local
 * folder first; a restore opens the folder left under the sold-type root without downloading, so
 * the sync reconciles the unfinished session. Failures come back as JobOpenResult errors.
 */
using System.IO;
using ALTENOR.Common.Dto;
using ALTENOR.Common.Enums;
using AutoMapper;
using BraleRa.Wpf.Infrastructure;
using BraleRa.Wpf.Model;
using BraleRa.Wpf.ViewModels;
using Microsoft.Extensions.Logging;

namespace BraleRa.Wpf.Services;

public class JobOpeningService(
	IJobDataService jobDataService,
	IJobFolderSyncService jobFolderSyncService,
	IHttpService httpService,
	OnlineFolderSelectionViewModel onlineFolderSelection,
	IMapper mapper,
	ILogger<JobOpeningService> logger) : IJobOpeningService
{
	public Task<JobOpenResult> OpenJobByFolderIdAsync(Guid folderId)
		=> OpenServerFolderAsync(f => f.JobInfoDto?.CloudFolderId == folderId, folderId.ToString());

	public Task<JobOpenResult> OpenJobByNameAsync(string jobName)
		=> OpenServerFolderAsync(f => string.Equals(f.Name, jobName, StringComparison.OrdinalIgnoreCase), jobName);

	public async Task<JobOpenResult> OpenJobFromLocalPathAsync(string localPath)
	{
		try
		{
			await jobDataService.OpenJobAsync(localPath);
			return JobOpenResult.SuccessResult(localPath, jobDataService.JobLogicalId!.Value);
		}
		catch (Exception ex)
		{
			logger.LogError(ex, "Failed to open job folder {LocalPath}", localPath);
			return JobOpenResult.ErrorResult(ex.Message);
		}
	}

	public async Task<JobOpenResult> UploadAndOpenJobAsync(string localPath)
	{
		try
		{
			await jobDataService.UploadJobAsync(localPath);
			return JobOpenResult.SuccessResult(localPath, jobDataService.JobLogicalId!.Value);
		}
		catch (Exception ex)
		{
			logger.LogError(ex, "Failed to upload job folder {LocalPath}", localPath);
			return JobOpenResult.ErrorResult(ex.Message);
		}
	}

	public Task<JobOpenResult> RestoreJobFromStateAsync(string jobName, SoldType soldType)
	{
		string root = soldType == SoldType.Sold ? Constants.RaldemexSold : Constants.RaldemexEstimating;
		return OpenJobFromLocalPathAsync(Path.Combine(root, jobName));
	}

	private async Task<JobOpenResult> OpenServerFolderAsync(Func<FolderJobInfoDto, bool> match, string description)
	{
		try
		{
			var folders = await httpService.GetAsync<IEnumerable<FolderJobInfoDto>>("folders");
			var folderDto = folders?.FirstOrDefault(match);
			if (folderDto == null)
			{
				return JobOpenResult.ErrorResult($"Job folder {description} was not found on the server.");
			}

			var folder = mapper.Map<FolderModel>(folderDto);
			if (folder.OwnedBy != null && folder.OwnedBy != AuthService.Instance.Session?.UserLogicalId)
			{
				return JobOpenResult.ErrorResult($"Job folder {folder.Name} is owned by another user.");
			}

			var serverFolder = await jobFolderSyncService.GetServerFolderAsync(folder.Id.ToString());
			folder.Files = mapper.Map<FileModel[]>(serverFolder.Files);

			// The sync service reads this selection when the job data has no folder id yet.
			onlineFolderSelection.SelectedFolder = folder;
			var localPath = await onlineFolderSelection.DownloadSelectedFolderAsync();
			if (string.IsNullOrEmpty(localPath))
			{
				return JobOpenResult.ErrorResult($"Unable to download job folder {folder.Name}.");
			}

			return await OpenJobFromLocalPathAsync(localPath);
		}
		catch (Exception ex)
		{
			logger.LogError(ex, "Failed to open job folder {Folder}", description);
			return JobOpenResult.ErrorResult(ex.Message);
		}
	}
}
