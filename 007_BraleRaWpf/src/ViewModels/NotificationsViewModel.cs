/*
 * Exposes the notification service's live toasts to the view through a read-only wrapper, so
 * bindings follow added and removed toasts but cannot change the list.
 */
using BraleRa.Wpf.Infrastructure.Base;
using BraleRa.Wpf.Services;
using Prism.Mvvm;
using System.Collections.ObjectModel;

namespace BraleRa.Wpf.ViewModels;

public class NotificationsViewModel
{
    public NotificationsViewModel(INotificationService notificationService)
    {
        var service = notificationService ?? throw new ArgumentNullException(nameof(notificationService));
        LiveToasts = new ReadOnlyObservableCollection<Toast>(service.LiveToasts);
    }

    public ReadOnlyObservableCollection<Toast> LiveToasts { get; }
}
