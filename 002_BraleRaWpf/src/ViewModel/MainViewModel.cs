/*
 * Root view model of the main window. It creates one JobDataViewModel and shares it with the
 * synchronization and task view models. When the job's FolderPath changes, it loads that folder,
 * returns to the first tab and starts a sync if the job has a folder id. Downloading passes
 * through AuthService, lets the user pick an online folder and a destination, and downloads it. It
 * then switches the job to that folder and matches the server files to the local ones.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using Material.Icons;
using Serilog;
using BraleRa.Wpf.Infrastructure.Base;
using BraleRa.Wpf.Model;
using BraleRa.Wpf.Model.API;
using BraleRa.Wpf.Services;
using BraleRa.Wpf.Properties;
using System.ComponentModel;
using System.Windows.Controls;

namespace BraleRa.Wpf.ViewModel
{
    public class MainViewModel : BaseViewModel
    {
        private JobDataViewModel _jobData;
        private int _selectedTabIndex;
        private WindowState _currentWindowState;

        #region Properties
        public ICommand CloseApplicationCommand { get; private set; }

        public ICommand AboutApplicationCommand { get; private set; }

        public MainViewModel()
        {
            JobData = new JobDataViewModel();
            JobData.PropertyChanged += OnFolderPathChange;
            Synchronization = new SynchronizationViewModel(JobData);
            Tasks = new TasksViewModel(JobData);
            CloseApplicationCommand = new RelayCommand(CloseApplication);
            DownloadFolderCommand = new RelayCommand(DownloadFolder);

            RunExternalToolCommand = new RelayCommand(RunExternalTool);

            AboutApplicationCommand = new RelayCommand(AboutApplication);
        }

        /// <summary>
        /// Holds the latest JobData.Load task so PerformDownload can wait for the load its
        /// FolderPath change starts. It begins completed, so awaiting it before any load returns at
        /// once.
        /// </summary>
        private Task _folderLoad = Task.CompletedTask;

        /// <summary>
        /// Runs synchronously when FolderPath is set. It assigns _folderLoad before its first await
        /// yields, so the setter's caller already sees the new task. A folder that does not exist
        /// clears Data and leaves _folderLoad as it was.
        /// </summary>
        private async void OnFolderPathChange(object sender, PropertyChangedEventArgs e)
        {
             if (e.PropertyName == nameof(JobDataViewModel.FolderPath))
             {
                 if (Directory.Exists(JobData.FolderPath))
                 {
                     await (_folderLoad = JobData.Load());
                     SelectedTabIndex = 0;
                     Synchronization.LastSyncTime = null;
                     // Only a job whose ini already holds a folder id is synced right after
                     // loading; the previous sync time is cleared first.
                     if (!string.IsNullOrEmpty(JobData.FolderId))
                     {
                         Synchronization.SyncFolderCommand.Execute(null);
                     }
                 }
                 else
                 {
                     JobData.Data = null;
                 }
             }
        }

        public JobDataViewModel JobData
        {
            get => _jobData;
            set
            {
                SetProperty(ref _jobData, value);
            }
        }

        public int SelectedTabIndex
        {
            get => _selectedTabIndex;
            set => SetProperty(ref _selectedTabIndex, value);
        }

        public WindowState CurrentWindowState
        {
            get => _currentWindowState;
            set => SetProperty(ref _currentWindowState, value);
        }

        public TasksViewModel Tasks { get; }
        public SynchronizationViewModel Synchronization { get; }
        #endregion

        public ICommand DownloadFolderCommand { get; }
        private async void DownloadFolder() {
            await AuthService.ContinueIfLoggedIn(PromptDownload);
        }
        /// <summary>
        /// A null FolderChoices shows nothing, while an empty list reports an error; the download
        /// runs on a worker task after the dialog closes.
        /// </summary>
        private async Task PromptDownload() {
            var vm = new OnlineFolderSelectionViewModel();
            await vm.GetFolders();
            if (vm.FolderChoices != null) {
                if (vm.FolderChoices.Any()) {
                    DialogService.ShowDialog(
                        vm,
                        dialogTitle: "Select Folder to Download",
                        onDialogClosed: x => Task.Run(() => PerformDownload(vm, x)),
                        minHeight: 650
                    );
                    Log.Information("Folder downloaded.");
                } else {
                    NotificationService.ShowError("No folders available for download.");
                    Log.Error("No folders available for download.");
                }
            }
        }

        /// <summary>
        /// Continues only for an "OK" result with a folder chosen; an empty destination from the
        /// folder picker counts as cancel.
        /// </summary>
        private void PerformDownload(OnlineFolderSelectionViewModel vm, string dialogResult) {
            if (dialogResult != "OK" || vm.SelectedFolder is null) {
                return;
            }

            DialogService.SelectFolder(async (string destination) => {
                if (string.IsNullOrEmpty(destination)) {
                    return; // User cancelled
                }

                await vm.DownloadSelectedFolder(destination);

                // Setting FolderPath starts the load through OnFolderPathChange. Awaiting
                // _folderLoad makes Files listed before the DTOs are matched, though Files may
                // still be null, hence the null-conditional.
                JobData.FolderPath = vm.Destination;
                await _folderLoad;

                foreach (FileDto fileDto in vm.SelectedFolder.Files) {
                    var file = JobData.Files?.FirstOrDefault(x => x.Name == fileDto.Name);
                    if (file is not null) {
                        // A file already present locally gets the server DTO, with a missing
                        // status set to "Synchronized"; any other file is downloaded into the job
                        // folder.
                        fileDto.Status ??= "Synchronized";
                        file.Dto = fileDto;
                    } else {
                        var targetPath = Path.Combine(JobData.FolderPath, fileDto.Name);
                        if (!IsInsideFolder(JobData.FolderPath, targetPath)) {
                            Log.Warning($"Skipped download of {fileDto.Name}: path is outside the job folder.");
                            continue;
                        }
                        // The doubled braces yield a literal "{id}" that Replace fills, so id 42
                        // requests "file/42/content".
                        await HttpService.DownloadFile($"file/{{id}}/content".Replace("{id}", fileDto.Id.ToString()), targetPath);
                    }
                }
            });
        }

        /// <summary>
        /// Compares full paths case-insensitively after giving the base a trailing separator, so
        /// "C:\Jobs\A1" does not accept "C:\Jobs\A10\x.txt"; a name like "..\x.txt" resolves
        /// outside and returns false.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            var baseFull = Path.GetFullPath(folder);
            if (!Path.EndsInDirectorySeparator(baseFull))
            {
                baseFull += Path.DirectorySeparatorChar;
            }
            return Path.GetFullPath(path).StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        private void CloseApplication()
        {
            Log.Information("Application closing.");
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Shows the executing assembly's name and version, with OK bound to Enter and an Open Log
        /// button; only the "OpenLog" result opens the log.
        /// </summary>
        public void AboutApplication()
        {
            var currentAssemblyName = Assembly.GetExecutingAssembly().GetName();
            var version = currentAssemblyName.Version;

            var textBlock = new TextBlock {
                Text = $"{currentAssemblyName.Name} version: {version}.",
                HorizontalAlignment = System.Windows.HorizontalAlignment.Center
            };

            var buttons = new List<DialogButton> {
                new ("OK", "OK", Key.Enter)
            };

            buttons.Add(new DialogButton("OpenLog", "Open Log"));
            const string dialogTitle = "About";

            static Task OnDialogClosed(string dialogResult) {
                if (dialogResult == "OpenLog") {
                    LogService.OpenLog();
                }
                return Task.CompletedTask;
            }

            DialogService.ShowDialog(textBlock, buttons, dialogTitle, OnDialogClosed);
        }

        public ICommand RunExternalToolCommand { get; }
        /// <summary>
        /// Ignores an empty parameter or a path that is not an existing file. Otherwise it passes
        /// the quoted path to explorer, which opens the file with its associated program; the
        /// quotes keep a path with spaces as one argument.
        /// </summary>
        private static void RunExternalTool(object parameter) {
            var path = parameter?.ToString();
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            if (!System.IO.File.Exists(path))
            {
                return;
            }
            Log.Information($"{parameter} was opened by external tool.");
            System.Diagnostics.Process.Start("explorer", $"\"{path}\"");
        }
    }
}
