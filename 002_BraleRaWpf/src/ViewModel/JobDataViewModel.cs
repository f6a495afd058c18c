/*
 * Loads, edits and saves the metadata of one job folder, and tracks the files in it. Picking a
 * folder only sets FolderPath. MainViewModel's listener then calls Load, which points _iniPath at
 * bralera.ini in that folder. Load fills Data from the ini or, if there is none, from the folder
 * name, writes the ini back, lists the files and records the folder as recently used. The wrapper
 * properties change Data in place and rewrite the ini after each change. RefreshFiles later
 * reconciles the file list with the disk.
 */
using System.Collections.Specialized;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using IniParser;
using IniParser.Model;
using BraleRa.Wpf.Infrastructure.Base;
using BraleRa.Wpf.Model;
using BraleRa.Wpf.Model.API;
using BraleRa.Wpf.Services;
using BraleRa.Wpf.Properties;
using Microsoft.Win32;
using Serilog;
using File = BraleRa.Wpf.Model.File;

namespace BraleRa.Wpf.ViewModel
{
    public class JobDataViewModel : BaseViewModel
    {
        /// <summary>
        /// Path of bralera.ini in the loaded folder, set by Load; while it is null, SaveDataToIni
        /// writes nothing.
        /// </summary>
        private string _iniPath;
        private List<File> _files;
        private JobData _data;
        private string _folderPath;

        public JobDataViewModel()
        {
            // FolderPath is still null here, so LoadJobData returns null and Data stays empty
            // until a folder is loaded.
            Data = LoadJobData();
            PurchaseOrder = new PurchaseOrderViewModel(this);
            BillOfMaterials = new BillOfMaterialsViewModel(this);
            Assembly = new AssemblyViewModel(this);
            SelectJobFolderCommand = new RelayCommand(SelectJobFolder);
        }

        public PurchaseOrderViewModel PurchaseOrder { get; set; }
        public BillOfMaterialsViewModel BillOfMaterials { get; set; }
        public AssemblyViewModel Assembly { get; set; }

        public ICommand SelectJobFolderCommand { get; }
        /// <summary>
        /// The dialog starts at the most recently used folder, or at the application directory when
        /// none is recorded. A cancelled dialog, including a null result, leaves FolderPath and the
        /// current job unchanged.
        /// </summary>
        public void SelectJobFolder(object path)
        {
            var openFolderDialog = new OpenFolderDialog();
            var lastUsedFolder = GetLastUsedFolder();
            if (string.IsNullOrEmpty(lastUsedFolder))
            {
                openFolderDialog.FolderName = AppDomain.CurrentDomain.BaseDirectory;
            }
            else
            {
                openFolderDialog.FolderName = lastUsedFolder;
            }

            if (openFolderDialog.ShowDialog(App.Current.MainWindow) ?? false)
            {
                FolderPath = openFolderDialog.FolderName;
                Log.Information("Successfully loaded Job.");
            }
        }

        /// <summary>
        /// Prefers the ini file and otherwise parses the folder name. Example: "ABC123_Main" gives
        /// dealer "ABC", job number "ABC123" and project "Main"; "4567" gives dealer "ICON" and job
        /// number "4567". Returns null when no folder is set or the name has no digits.
        /// </summary>
        private JobData LoadJobData()
        {
            if (string.IsNullOrEmpty(FolderPath))
            {
                return null;
            }

            // Stored values win over the folder name, so earlier edits survive a reload; _iniPath
            // must already point at this folder, which Load ensures.
            if (System.IO.File.Exists(_iniPath))
            {
                var parser = new FileIniDataParser();
                var exist = parser.ReadFile(_iniPath);
                return new JobData
                {
                    DealerCode = exist["Project"]["Dealer Code"],
                    JobNumber = exist["Project"]["Job Number"],
                    ProjectName = exist["Project"]["Project Name"],
                    FolderId = exist["Project"]["Folder Id"],
                    SheetsPoId = exist["PO"]["Sheets PO Id"],
                    SheetsPoUrl = exist["PO"]["Sheets PO Url"],
                    SheetsTemplatePoUrl = exist["PO"]["Sheets Template PO Url"],
                    SheetsId = exist["BOM"]["Sheets Id"],
                    SheetsUrl = exist["BOM"]["Sheets Url"],
                    SheetsAsmId = exist["ASM"]["Sheets ASM Id"],
                    SheetsAsmUrl = exist["ASM"]["Sheets ASM Url"]
                };
            }

            // The pattern is not anchored, so it matches at the first point where optional letters
            // are followed by digits; "x-12" gives an empty dealer code and job number "12". The
            // project name is the non-space text after one optional underscore.
            var jobNumberMatch = Regex.Match(Path.GetFileName(FolderPath), @"(?<DealerCode>[a-zA-Z]*)(?<JobNumber>\d+)_?(?<ProjectName>\S*)");
            if (jobNumberMatch.Success)
            {
                var dealerCode = jobNumberMatch.Groups["DealerCode"].Value;
                var jobNumber = jobNumberMatch.Groups["JobNumber"].Value;
                if (string.IsNullOrEmpty(dealerCode))
                {
                    dealerCode = "ICON";
                }
                else if (!jobNumber.StartsWith(dealerCode))
                {
                    jobNumber = dealerCode + jobNumber;
                }
                // Only these fields come from the folder name; the template URL takes the
                // application default and the other sheet ids and URLs stay null.
                return new JobData
                {
                    DealerCode = dealerCode,
                    JobNumber = jobNumber,
                    ProjectName = jobNumberMatch.Groups["ProjectName"].Value,
                    SheetsTemplatePoUrl = Settings.Default.DefaultSheetsTemplatePoUrl
                };
            }

            return null;
        }

        /// <summary>
        /// Replacing Data renotifies the four wrappers read from it; SheetsTemplatePoUrl is not
        /// among them, which is why Load raises it separately.
        /// </summary>
        public JobData Data
        {
            get { return _data; }
            set
            {
                if (SetProperty(ref _data, value))
                {
                    OnPropertyChanged(nameof(DealerCode));
                    OnPropertyChanged(nameof(JobNumber));
                    OnPropertyChanged(nameof(ProjectName));
                    OnPropertyChanged(nameof(FolderId));
                }
            }
        }

        /// <summary>
        /// Reads any existing ini first, so sections and keys not listed here are kept, then
        /// overwrites all eleven keys. A null Data or null field is written as an empty string.
        /// </summary>
        public void SaveDataToIni()
        {
            if (_iniPath == null)
            {
                return;
            }

            var parser = new FileIniDataParser();
            var data = System.IO.File.Exists(_iniPath) ? parser.ReadFile(_iniPath) : new IniData();

            data["Project"]["Dealer Code"] = (Data != null) && (Data.DealerCode != null) ? Data.DealerCode : string.Empty;
            data["Project"]["Job Number"] = (Data != null) && (Data.JobNumber != null) ? Data.JobNumber : string.Empty;
            data["Project"]["Project Name"] = (Data != null) && (Data.ProjectName != null) ? Data.ProjectName : string.Empty;
            data["Project"]["Folder Id"] = (Data != null) && (Data.FolderId != null) ? Data.FolderId : string.Empty;

            data["PO"]["Sheets PO Id"] = (Data != null) && (Data.SheetsPoId != null) ? Data.SheetsPoId : string.Empty;
            data["PO"]["Sheets PO Url"] = (Data != null) && (Data.SheetsPoUrl != null) ? Data.SheetsPoUrl : string.Empty;
            data["PO"]["Sheets Template PO Url"] = (Data != null) && (Data.SheetsTemplatePoUrl != null) ? Data.SheetsTemplatePoUrl : string.Empty;

            data["BOM"]["Sheets Id"] = (Data != null) && (Data.SheetsId != null) ? Data.SheetsId : string.Empty;
            data["BOM"]["Sheets Url"] = (Data != null) && (Data.SheetsUrl != null) ? Data.SheetsUrl : string.Empty;

            data["ASM"]["Sheets ASM Id"] = (Data != null) && (Data.SheetsAsmId != null) ? Data.SheetsAsmId : string.Empty;
            data["ASM"]["Sheets ASM Url"] = (Data != null) && (Data.SheetsAsmUrl != null) ? Data.SheetsAsmUrl : string.Empty;

            parser.WriteFile(_iniPath, data);
        }

        /// <summary>
        /// Each wrapper setter ignores writes while Data is null; otherwise it changes Data in
        /// place, notifies, and rewrites the ini at once.
        /// </summary>
        public string DealerCode
        {
            get => Data?.DealerCode;
            set
            {
                if (Data != null)
                {
                    Data.DealerCode = value;
                    OnPropertyChanged(nameof(DealerCode));
                    SaveDataToIni();
                }
            }
        }

        public string JobNumber
        {
            get => Data?.JobNumber;
            set
            {
                if (Data != null)
                {
                    Data.JobNumber = value;
                    OnPropertyChanged(nameof(JobNumber));
                    SaveDataToIni();
                }
            }
        }

        public string ProjectName
        {
            get => Data?.ProjectName;
            set
            {
                if (Data != null)
                {
                    Data.ProjectName = value;
                    OnPropertyChanged(nameof(ProjectName));
                    SaveDataToIni();
                }
            }
        }

        public string FolderId
        {
            get => Data?.FolderId;
            set
            {
                if (Data != null)
                {
                    Data.FolderId = value;
                    OnPropertyChanged(nameof(FolderId));
                    SaveDataToIni();
                }
            }
        }

        public string SheetsTemplatePoUrl
        {
            get => Data?.SheetsTemplatePoUrl;
            set
            {
                if (Data != null)
                {
                    Data.SheetsTemplatePoUrl = value;
                    OnPropertyChanged(nameof(SheetsTemplatePoUrl));
                    SaveDataToIni();
                }
            }
        }

        /// <summary>
        /// _iniPath must be set before LoadJobData and SaveDataToIni use it. Saving right after
        /// loading creates the ini for a new folder from the values taken from the folder name. Any
        /// exception clears Data and is logged. The folder is recorded as recently used only when
        /// every step before it succeeded. The spinner is released in every case.
        /// </summary>
        public async Task Load()
        {
            _iniPath = Path.Combine(_folderPath, "bralera.ini");
            try
            {
                SpinnerService.Engage();
                Data = LoadJobData();

                // Create the ini file if it doesn't exist for job
                SaveDataToIni();

                // A blank template URL, such as one stored empty in the ini, is replaced through
                // the setter, which also saves it.
                if (string.IsNullOrEmpty(SheetsTemplatePoUrl))
                {
                    SheetsTemplatePoUrl = Settings.Default.DefaultSheetsTemplatePoUrl;
                }

                // Raised by hand because the Data setter does not notify this property, and the
                // setter above runs only for a blank value.
                OnPropertyChanged(nameof(SheetsTemplatePoUrl));

                await Task.Run(() => Files = Directory.EnumerateFiles(_folderPath).Select(File.CreateFileViewModel).ToList());
                SaveUsedFolder(_folderPath);
            }
            catch (Exception ex)
            {
                Data = null;
                Log.Error(ex.Message);
            }
            finally
            {
                SpinnerService.Release();
            }
        }

        /// <summary>
        /// New files on disk are appended. Entries missing from disk are dropped unless
        /// whitelisted. Missing whitelisted entries stay listed, and their DTO is stamped as
        /// deleted. Paths compare without regard to case.
        /// </summary>
        public async Task RefreshFiles()
        {
            List<string> filePaths = new List<string>();
            await Task.Run(() => filePaths = Directory.EnumerateFiles(_folderPath).ToList());
            foreach (var filePath in filePaths)
            {
                if (!Files.Any(x => x.Path.Equals(filePath, StringComparison.InvariantCultureIgnoreCase)))
                {
                    var file = File.CreateFileViewModel(filePath);
                    Files.Add(file);
                }
            }

            // Removals are collected and applied after the loop, because removing from Files while
            // enumerating it would throw.
            var localOnly = new List<File>();
            foreach (var file in Files)
            {
                if (FileSyncWhitelist.IsFileWhitelisted(file.Path))
                {
                    if (!filePaths.Contains(file.Path, StringComparer.InvariantCultureIgnoreCase))
                    {
                        if (file.Dto != null)
                        {
                            // Only the first detection sets the UTC time, so later refreshes keep
                            // it; whitelisted entries without a DTO are left as they are.
                            if (file.Dto.Deleted == null)
                            {
                                file.Dto.Deleted = DateTime.UtcNow;
                            }
                        }
                    }
                }
                else
                {
                    if (!filePaths.Contains(file.Path, StringComparer.InvariantCultureIgnoreCase))
                    {
                        localOnly.Add(file);
                    }
                }
            }

            foreach (var item in localOnly)
            {
                Files.Remove(item);
            }

            // Files is a List changed in place, so the notification is raised by hand for bindings
            // to refresh.
            OnPropertyChanged(nameof(Files));
        }

        public List<File> Files
        {
            get => _files;
            set => SetProperty(ref _files, value);
        }

        public string FolderPath
        {
            get => _folderPath;
            set => SetProperty(ref _folderPath, value);
        }

        /// <summary>
        /// Keeps at most five folders, newest first. Example: with A,B,C,D,E stored, using C gives
        /// C,A,B,D,E; using a new F gives F,A,B,C,D,E, and the loop drops E.
        /// </summary>
        private void SaveUsedFolder(string folder)
        {
            if (Settings.Default.RecentlyUsedFolders == null)
            {
                Settings.Default.RecentlyUsedFolders = new StringCollection();
            }
            Settings.Default.RecentlyUsedFolders.Remove(folder);
            Settings.Default.RecentlyUsedFolders.Insert(0, folder);
            while (Settings.Default.RecentlyUsedFolders.Count > 5) // Keep only the most recent 5 folders
            {
                Settings.Default.RecentlyUsedFolders.RemoveAt(5);
            }
            Settings.Default.Save();
            Settings.Default.Reload();
            OnPropertyChanged(nameof(RecentFolders));
        }

        public StringCollection RecentFolders => Settings.Default.RecentlyUsedFolders;

        private string GetLastUsedFolder()
        {
            if (Settings.Default.RecentlyUsedFolders == null) return null;
            if (Settings.Default.RecentlyUsedFolders.Count == 0) return null;
            // Index 0 is the newest, since SaveUsedFolder inserts at the front.
            return Settings.Default.RecentlyUsedFolders[0];
        }

        /// <summary>
        /// Matches by name, not path, takes the first hit, and ignores a DTO with no matching file.
        /// </summary>
        public void UpdateFileDto(FileDto fileDto)
        {
            var file = Files.FirstOrDefault(x => x.Name == fileDto.Name);
            if (file == null) return;
            file.Dto = fileDto;
        }
    }
}
