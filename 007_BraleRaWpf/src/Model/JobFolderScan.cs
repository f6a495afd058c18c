/*
 * Records one scanned job folder: the machine it was found on, its name and path, and its last
 * modification time. Each value raises change notification through SetProperty for binding.
 */
using BraleRa.Wpf.Infrastructure.Base;

namespace BraleRa.Wpf.Model
{
    public class JobFolderScan: BaseModel
    {
        private string _machineName;
        private string _folderName;
        private string _folderPath;
        private DateTime _lastModified;

        public string MachineName
        {
            get => _machineName;
            set => SetProperty(ref _machineName, value);
        }

        public string FolderName
        {
            get => _folderName;
            set => SetProperty(ref _folderName, value);
        }

        public string FolderPath
        {
            get => _folderPath;
            set => SetProperty(ref _folderPath, value);
        }

        public DateTime LastModified
        {
            get => _lastModified;
            set => SetProperty(ref _lastModified, value);
        }
    }
}
