using Microsoft.Win32;
using Prism.Dialogs;
using System;
using System.Threading.Tasks;

namespace BraleRa.Wpf.Services.PrismDialogService;

/// <summary>
/// Shortcuts for the shared confirmation, error, save-file and folder dialogs; the view names used
/// here must match the registered dialog names.
/// </summary>
public static class DialogServiceExtension
{
    public static void ShowConfirmDialog(this IDialogService dialogService, ConfirmDialogParameters confirmParams, Action<IDialogResult> callback)
    {
        dialogService.ShowDialog("ConfirmationDialogView", confirmParams.ToDialogParameters(), callback);

    }

    /// <summary>
    /// Wraps the callback-based ShowDialog in a Task that completes when the dialog closes.
    /// </summary>
    public static Task<IDialogResult> ShowConfirmDialogAsync(this IDialogService dialogService, ConfirmDialogParameters confirmParams)
    {
        var tcs = new TaskCompletionSource<IDialogResult>();

        dialogService.ShowDialog("ConfirmationDialogView", confirmParams.ToDialogParameters(), result =>
        {
            // SetResult throws if the callback runs a second time for the same call.
            tcs.SetResult(result);
        });

        return tcs.Task;
    }

    /// <summary>
    /// Opens a save file dialog and invokes callback with the selected file path or null if canceled.
    /// </summary>
    /// <param name="dialogService">The dialog service instance.</param>
    /// <param name="title">Dialog title.</param>
    /// <param name="filter">File filter string.</param>
    /// <param name="callback">Callback to invoke with the file path or null.</param>
    public static void OpenSaveFileDialog(this IDialogService dialogService, string title, string filter, Action<string> callback, string defaultFileName = null)
    {
        var saveFileDialog = new SaveFileDialog()
        {
            Title = title,
            Filter = filter
        };
        if (defaultFileName != null)
        {
            saveFileDialog.FileName = defaultFileName;
        }
        bool? result = saveFileDialog.ShowDialog();
        // ShowDialog returns null or false when the user cancels, and both map to a null path.
        callback(result == true ? saveFileDialog.FileName : null);
    }

    /// <summary>
    /// Opens a folder selection dialog and invokes callback with the selected folder path or null if canceled.
    /// </summary>
    /// <param name="dialogService">The dialog service instance.</param>
    /// <param name="callback">Callback to invoke with the folder path or null.</param>
    public static void OpenFolderSelectionDialog(this IDialogService dialogService, Action<string> callback)
    {
        // The dialogService argument is not used; this and the save dialog call the Win32 dialogs
        // directly.
        OpenFolderDialog folderDialog = new ();
        bool? result = folderDialog.ShowDialog();
        if (result != true)
        {
            callback(null);
            return;
        }

        callback(folderDialog.FolderName);
    }

    /// <summary>
    /// Asynchronously displays an error dialog with a user-friendly error message and optionally an exception.
    /// </summary>
    /// <param name="dialogService">The dialog service instance.</param>
    /// <param name="userFriendlyErrorMessage">The message to display in the dialog.</param>
    /// <param name="ex">The optional exception to display.</param>
    public static async Task ShowErrorDialogAsync(this IDialogService dialogService, string userFriendlyErrorMessage, Exception ex = null, double? height = null, double? width = null)
    {
        DialogParameters messageParams = new()
        {
            { "UserFriendlyErrorMessage", userFriendlyErrorMessage },
            { "MinDialogWidth", 300 },
            { "MinDialogHeight", 200 },
            { "DialogWidth", (double)(width != null ? width : 500) },
            { "DialogHeight", (double)(height != null ? height : 250) }

        };

        if (ex != null)
        {
            messageParams.Add("ErrorException", ex);
        }

        await dialogService.ShowDialogAsync("ErrorDialogView", messageParams);
    }

    /// <summary>
    /// Displays an error dialog with a user-friendly error message and optionally an exception.
    /// </summary>
    /// <param name="dialogService">The dialog service instance.</param>
    /// <param name="userFriendlyErrorMessage">The message to display in the dialog.</param>
    /// <param name="ex">The optional exception to display.</param>
    public static void ShowErrorDialog(this IDialogService dialogService, string userFriendlyErrorMessage, Exception ex = null, double? height = null, double? width = null)
    {
        DialogParameters messageParams = new()
        {
            { "UserFriendlyErrorMessage", userFriendlyErrorMessage },
            { "MinDialogWidth", 300 },
            { "MinDialogHeight", 200 },
            { "DialogWidth", (double)(width != null ? width : 500) },
            { "DialogHeight", (double)(height != null ? height : 250) }

        };

        if (ex != null)
        {
            messageParams.Add("ErrorException", ex);
        }

        dialogService.ShowDialog("ErrorDialogView", messageParams);
    }
}
