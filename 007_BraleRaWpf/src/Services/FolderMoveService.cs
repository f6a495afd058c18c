/*
 * Moves a folder to a new path while keeping any folder already at that path, and puts that folder
 * back if the user gives up. MoveFolderAsync first checks that the source exists and treats source
 * and destination with the same full path as already done. It grants the current user full control
 * on the source, on the destination's parent (created if missing) and on any existing destination.
 * It then renames that existing destination aside and retries Directory.Move for as long as the
 * user picks Retry in the lock dialog. After the move it grants full control on every file below
 * the destination, and any other exception is logged and returns false.
 */
using BraleRa.Wpf.Infrastructure;
using BraleRa.Wpf.Services.PrismDialogService;
using BraleRa.Wpf.Utilities;
using Microsoft.Extensions.Logging;
using Prism.Dialogs;

namespace BraleRa.Wpf.Services
{
    public class FolderMoveService : IFolderMoveService
    {
        private readonly INotificationService _notificationService;
        private readonly IDialogService _dialogService;
        private readonly ILogger<FolderMoveService> _logger;

        public FolderMoveService(INotificationService notificationService, IDialogService dialogService, ILogger<FolderMoveService> logger)
        {
            _notificationService = notificationService ?? throw new ArgumentNullException(nameof(notificationService));
            _dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        /// <summary>
        /// Returns true when the folder is at the destination, including the same-path case;
        /// validation failures and cancel show an error dialog, while other exceptions are only
        /// logged.
        /// </summary>
        public async Task<bool> MoveFolderAsync(string source, string destination)
        {
            try
            {
                if (!Directory.Exists(source))
                {
                    string errorMessage = $"Source folder {source} does not exist.";
                    await _dialogService.ShowErrorDialogAsync(errorMessage);
                    _logger.LogError(errorMessage);
                    return false;
                }

                // GetFullPath resolves relative segments, so "C:\A\..\B" and "c:\b" match under
                // the ordinal case-insensitive check below.
                var normalizedSource = System.IO.Path.GetFullPath(source ?? string.Empty);
                var normalizedDestination = System.IO.Path.GetFullPath(destination ?? string.Empty);

                if (string.Equals(normalizedSource, normalizedDestination, StringComparison.OrdinalIgnoreCase))
                {
                    _logger.LogInformation("Source and destination folders are the same ({SourceFolder}); skipping move.", normalizedSource);
                    return true;
                }

                // Permissions on the source are set before any move so its contents can be
                // relocated.
                FileDirectoryHelper.GrantFullControlToFolder(source, System.Environment.UserName);

                // check if destination's parent folder exist
                var parentFolder = Directory.GetParent(destination);
                // GetParent returns null for a root such as "C:\", which cannot serve as a move
                // target.
                if (parentFolder == null)
                {
                    string errorMessage = $"Destination folder {destination} cannot be root directory.";
                    await _dialogService.ShowErrorDialogAsync(errorMessage);
                    _logger.LogError(errorMessage);
                    return false;
                }

                var parentFolderPath = parentFolder.FullName;
                if (!Directory.Exists(parentFolderPath))
                {
                    Directory.CreateDirectory(parentFolderPath);

                    // if it is c:\mbs\.solrifen folderthen make it hidden
                    DirectoryInfo dirInfo = new DirectoryInfo(parentFolderPath);

                    // The comparison is exact and case-sensitive, and the hidden attribute is only
                    // set when the folder is created here.
                    if (parentFolderPath== @"C:\MBS\.solrifen")
                    {
                        dirInfo.Attributes |= System.IO.FileAttributes.Hidden;
                    }

                }

                FileDirectoryHelper.GrantFullControlToFolder(parentFolderPath, System.Environment.UserName);

                string backupPath = null;

                // Directory.Move needs a destination that does not exist, so an existing folder is
                // renamed aside rather than deleted.
                if (Directory.Exists(destination))
                {
                    // For "D:\Out" this gives "D:\Out_conflict", or "D:\Out_conflict_1" if that
                    // name is taken.
                    backupPath = GetUniqueBackupPath($"{destination}_conflict");

                    FileDirectoryHelper.GrantFullControlToFolder(destination, System.Environment.UserName);


                    Directory.Move(destination, backupPath);
                }

                bool success = false;
                // The loop has no attempt limit and runs until the move succeeds or the user
                // cancels.
                while (!success)
                {
                    try
                    {
                        // Move the source to the destination
                        Directory.Move(source, destination);
                        success = true;
                    }
                    catch (Exception ex)
                    {
                        _logger.LogError(ex, "Directory.Move failed while moving a folder from {SourceFolder} to {DestinationFolder}", source, destination);

                        // Handle file locking or other specific errors
                        if (!await HandleFileLockingAsync())
                        {
                            // The set-aside folder is only restored while the destination is still
                            // free, so nothing already moved there is overwritten.
                            if (backupPath != null && !Directory.Exists(destination))
                            {
                                Directory.Move(backupPath, destination);
                            }
                            await _dialogService.ShowErrorDialogAsync("Move folder canceled due to file lock problem.", ex);
                            return false;
                        }
                    }
                }

                // Assign the user full control of the destination folder
                // Grant full control to all files in the destination folder
                string[] files = Directory.GetFiles(destination, "*", SearchOption.AllDirectories);
                // The file list is recursive, but subdirectories themselves get no grant in this
                // loop.
                foreach (string file in files)
                {
                    FileDirectoryHelper.GrantFullControlFile(file, System.Environment.UserName);
                }

                _logger.LogInformation("Folder moved successfully from {SourceFolder} to {DestinationFolder}", source, destination);

                return true;
            }
            catch (Exception ex)
            {
                // This also catches failures from the permission grants or from the restore step;
                // such failures end in false with no dialog.
                _logger.LogError(ex, "An error occurred while moving folder from {SourceFolder} to {DestinationFolder}", source, destination);

                return false;
            }

        }

        /// <summary>
        /// Returns true after a 500 ms pause when Retry is chosen, and false for Cancel or any
        /// other dialog result.
        /// </summary>
        private async Task<bool> HandleFileLockingAsync()
        {
            var dialogResult = await _dialogService.ShowConfirmDialogAsync(
              new ConfirmDialogParameters("Files Locked",
              "Cannot move folder. Files are locked by another process. Close MBS, BlueBeam, Photoshop, or other programs that are open.",
              [
                new DialogButtonOption(ButtonIDs.RETRY,ButtonResult.Retry),
                new DialogButtonOption("Cancel",ButtonResult.Cancel)
              ]));

            if ( dialogResult.Result == ButtonResult.Retry)
            {
                // Pause briefly to allow other processes to release file locks
                await Task.Delay(500);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Tries basePath, then basePath_1, basePath_2 and so on, and returns the first name with
        /// no existing directory. If "X_conflict" and "X_conflict_1" exist, it returns
        /// "X_conflict_2".
        /// </summary>
        private string GetUniqueBackupPath(string basePath)
        {
            string uniquePath = basePath;
            int counter = 1;

            while (System.IO.Directory.Exists(uniquePath))
            {
                uniquePath = $"{basePath}_{counter}";
                counter++;
            }

            return uniquePath;
        }
    }
}
