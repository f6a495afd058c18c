/*
 * Exposes the live toasts in an observable collection and shows messages or warnings
 * asynchronously.
 */
using System.Collections.ObjectModel;
using BraleRa.Wpf.ViewModels;
using ALTENOR.Common.Enums;

namespace BraleRa.Wpf.Services
{
    public interface INotificationService
    {
        ObservableCollection<Toast> LiveToasts { get; }

        Task ShowMessageAsync(string message);

        Task ShowWarningAsync(string message);
    }
}
