/*
 * Loads FolderDto choices asynchronously into an observable collection and tracks the selected
 * folder, which may be null.
 */
using System.Collections.ObjectModel;
using ALTENOR.Common.Dto;

namespace BraleRa.Wpf.Model.Interfaces
{
    public interface IOnlineFolderSelectionViewModel
    {
        Task GetFoldersAsync();

        ObservableCollection<FolderDto> FolderChoices { get; }

        FolderDto? SelectedFolder { get; set; }
    }
}
