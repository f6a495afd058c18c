/*
 * Keeps the toasts that NotificationsView shows. Each message becomes a Toast that hides itself
 * after its timeout or on its HideCommand; the list is changed through the dispatcher, because
 * the toast timer fires on a pool thread and the list is bound to the UI.
 */
using System.Collections.ObjectModel;
using BraleRa.Wpf.ViewModels;
using Microsoft.Extensions.Logging;

namespace BraleRa.Wpf.Services;

public class NotificationService(IDispatcher dispatcher, ILogger<NotificationService> logger) : INotificationService
{
    public ObservableCollection<Toast> LiveToasts { get; } = [];

    public Task ShowMessageAsync(string message)
    {
        logger.LogInformation("Notification: {Message}", message);
        return AddToastAsync(message);
    }

    public Task ShowWarningAsync(string message)
    {
        logger.LogWarning("Notification: {Message}", message);
        return AddToastAsync(message);
    }

    private Task AddToastAsync(string message) =>
        dispatcher.InvokeAsync(() => LiveToasts.Add(new Toast(message, Hide)));

    /// <summary>
    /// Called by the timer and by HideCommand, so a second call for the same toast does nothing.
    /// </summary>
    private void Hide(Toast toast) =>
        dispatcher.InvokeAsync(() =>
        {
            if (LiveToasts.Remove(toast))
                toast.Dispose();
        });
}
