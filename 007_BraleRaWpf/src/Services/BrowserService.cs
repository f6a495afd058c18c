/*
 * Opens URLs, folders and files through operating system processes and logs every failure. URL and
 * folder failures also show an error dialog, while file failures are only logged. The two commands
 * wrap VisitUrl and ShowJobFolderInExplorer for binding and accept any object, which is converted
 * with ToString.
 */
using BraleRa.Wpf.Services.PrismDialogService;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Dialogs;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Input;

namespace BraleRa.Wpf.Services;

public class BrowserService : IBrowserService
{
    private readonly INotificationService _notificationServiceInstance;
    private readonly ILogger<BrowserService> _logger;
    private readonly IDialogService _dialogService;

    public BrowserService(INotificationService notificationServiceInstance, ILogger<BrowserService> logger, IDialogService dialogService)
    {
        _notificationServiceInstance = notificationServiceInstance ?? throw new ArgumentNullException(nameof(notificationServiceInstance));
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
        // The commands pass their untyped parameter straight to the matching method.
        VisitUrlCommand = new DelegateCommand<object>(VisitUrl);
        ShowJobFolderInExplorerCommand = new DelegateCommand<object>(ShowJobFolderInExplorer);
    }

    public ICommand VisitUrlCommand { get; }

    public void VisitUrl(object o)
    {
        if (o is null) return;
        try
        {
            // Quoting keeps a value containing spaces as a single argument to explorer.
            Process.Start("explorer", $"\"{o?.ToString()}\"");
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, $"Error in browsing the url: {o}");
            // The dialog task is not awaited, so this method returns without waiting for the
            // dialog.
            _dialogService?.ShowErrorDialogAsync(ex.Message, ex);
        }
    }

    public ICommand ShowJobFolderInExplorerCommand { get; }

    public void ShowJobFolderInExplorer(object path)
    {
        if (path is not null)
        {
            var p = path.ToString();
            try
            {
                // A folder that does not exist is ignored without logging or a dialog.
                if (Directory.Exists(p))
                {
                    Process.Start("explorer", p);
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error in loading job folder. Path:" + p);

                _dialogService?.ShowErrorDialogAsync(ex.Message, ex);
            }
        }
    }

    public void OpenFile(string filePath)
    {
        if (string.IsNullOrEmpty(filePath)) return;
        try
        {
            // UseShellExecute must be true so the file opens in the application associated with
            // its type; starting a document directly fails without it.
            Process.Start(new ProcessStartInfo
            {
                FileName = filePath,
                UseShellExecute = true
            });
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, $"Error opening file: {filePath}");
        }
    }
}
