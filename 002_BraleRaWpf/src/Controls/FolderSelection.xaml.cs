/*
 * Guards folder picking in the folder list and sets up how the folder choices are sorted and
 * filtered. When a folder is picked, the handler refuses it if another user holds the lock,
 * showing an error and clearing the selection. Otherwise it passes the folder to the view model's
 * SelectedFolder. When the control loads, it sorts the view model's folder view, attaches the view
 * model's own filter and resets both text filters.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using BraleRa.Wpf.Model.API;
using BraleRa.Wpf.Services;
using BraleRa.Wpf.ViewModel;
using Serilog;

namespace BraleRa.Wpf.Controls;

/// <summary>
///     Interaction logic for FolderSelection.xaml
/// </summary>
public partial class FolderSelection
{
    public FolderSelection() { InitializeComponent(); }

    private void SelectedFolder_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Clearing the selection below raises this handler again with nothing added, so this check
        // keeps that second call from touching the view model.
        if (e.AddedItems.Count > 0)
        {
            var viewModel = (OnlineFolderSelectionViewModel)((ListBox)sender).DataContext!;
            var folder = e.AddedItems[0] as FolderDto;
            if (folder != null)
            {
                if (folder.LockedBy != null)
                {
                    // A folder locked by the current user can still be picked; only a lock held by
                    // a different user is refused.
                    if (folder.LockedBy != AuthService.Instance.Session.UserLogicalId)
                    {
                        NotificationService.ShowError("Folder is locked by another user.");
                        ((ListBox)sender).SelectedItem = null;
                        // Returning here leaves SelectedFolder at its previous value.
                        return;
                    }
                }
            }

            // If the added item is not a FolderDto, folder is null and SelectedFolder is cleared.
            viewModel.SelectedFolder = folder;
        }
    }

    [SuppressMessage("ReSharper", "InconsistentNaming")]
    private void FolderSelection_OnLoaded(object sender, RoutedEventArgs e)
    {
        var control = sender as FolderSelection;
        var viewModel = control!.DataContext as OnlineFolderSelectionViewModel;
        viewModel!.FolderChoicesView.SortDescriptions.Clear();
        // The most recently synced folders come first, and Name only orders folders with the same
        // LastSync.
        viewModel.FolderChoicesView.SortDescriptions.Add(new SortDescription("LastSync", ListSortDirection.Descending));
        viewModel.FolderChoicesView.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
        viewModel.FolderChoicesView.Filter = viewModel.FilterItems;
        viewModel.FolderChoicesView.Refresh();
        viewModel.FilterFolders = string.Empty;
        viewModel.SearchText = string.Empty;

        control.UpdateLayout();
    }
}
