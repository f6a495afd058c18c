/*
 * Code-behind for a folder picker list that enforces folder ownership when the user makes a
 * selection. It resolves OnlineFolderSelectionViewModel and the dialog service from the Prism
 * container. On load it sets the view's sort order and filter and clears the filter and search
 * text. A folder owned by a different user shows an error dialog and is deselected; a folder owned
 * by the current session's user becomes the view model's SelectedFolder.
 */
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http;
using System.Net.Http.Json;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Prism.Dialogs;
using Prism.Ioc;
using Serilog;
using Serilog.Core;
using BraleRa.Wpf.Model;
using BraleRa.Wpf.Services;
using BraleRa.Wpf.Services.PrismDialogService;
using BraleRa.Wpf.ViewModels;

namespace BraleRa.Wpf.Views.Controls;

public partial class FolderSelection : UserControl
{
    /// <summary>
    /// Used only to show the error when a chosen folder is owned by someone else.
    /// </summary>
    private readonly IDialogService _dialogService;

   

    #region Constructors

    public FolderSelection()
    {
        InitializeComponent();

        // In design mode neither DataContext nor _dialogService is set.
        if (DesignerProperties.GetIsInDesignMode(this))
        {
            return;
        }
        DataContext = ContainerLocator.Container.Resolve<OnlineFolderSelectionViewModel>();
        _dialogService = ContainerLocator.Container.Resolve<IDialogService>();
    }


    /// <summary>
    /// This overload sets the dialog service but not the DataContext; the parameterless one sets
    /// both from the container.
    /// </summary>
    public FolderSelection(IDialogService dialogService)
    {
        _dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));

        InitializeComponent();
    }

    #endregion

    #region Methods
    
    private void SelectedFolder_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Setting SelectedItem to null below raises this event again with no added items, and that
        // second call returns here.
        if (e.AddedItems.Count == 0) return;

        // Without a session there is no user id to compare the owner against.
        if (AuthService.Instance.Session is null) return;

        // The cast throws InvalidCastException if the ListBox's data context is not
        // OnlineFolderSelectionViewModel.
        var viewModel = (OnlineFolderSelectionViewModel)((ListBox)sender).DataContext;
        if (e.AddedItems[0] is FolderModel m)
        {
            // A folder with a null OwnedBy stays selected in the ListBox but is not assigned to
            // SelectedFolder.
            if (m.OwnedBy is not null)
            {
                if (m.OwnedBy != AuthService.Instance.Session.UserLogicalId)
                {
                    // The selection is cleared immediately, without waiting for the dialog.
                    _dialogService.ShowErrorDialogAsync("Folder is locked by another user.");
                    ((ListBox)sender).SelectedItem = null;
                    return;
                }

                viewModel.SelectedFolder = m;
            }
        }
    }

    private void FolderSelectionOnLoaded(object sender, RoutedEventArgs e)
    {
        if (sender is not FolderSelection c) return;

        if (c.DataContext is not OnlineFolderSelectionViewModel v) return;
        if (v.FolderChoicesView is not null)
        {
            v.FolderChoicesView.SortDescriptions.Clear();
            // Example: two folders with the same LastSync are then ordered by Name, so "Alpha"
            // comes before "Beta"; newer LastSync values always come first.
            v.FolderChoicesView.SortDescriptions.Add(new SortDescription("LastSync", ListSortDirection.Descending));
            v.FolderChoicesView.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
            v.FolderChoicesView.Filter = v.FilterItems;
            // Refresh applies the new sort order and filter in one pass.
            v.FolderChoicesView.Refresh();
        }

        // Clearing these on each load means the list opens unfiltered.
        v.FilterFolders = string.Empty;
        v.SearchText = string.Empty;
        c.UpdateLayout();
    }
    #endregion
}
