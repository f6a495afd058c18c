/*
 * The toast that NotificationService keeps and NotificationsView shows.
 */
using Prism.Commands;
using System.Windows.Input;

namespace BraleRa.Wpf.ViewModels
{
    /// <summary>
    /// Represents a notification toast that can be displayed within an application UI and automatically hidden after a specified duration.
    /// </summary>
    /// <remarks>Instances of this class manage the display and automatic dismissal of toast notifications. To
    /// ensure proper resource cleanup, always dispose of a Toast instance when it is no longer needed, either by using a
    /// using statement or by explicitly calling Dispose. The HideCommand property allows manual dismissal of the toast notification.</remarks>
    public class Toast : IDisposable
    {
        private readonly System.Threading.Timer _timer;
        private bool _disposed;
        
        public Toast(string message, Action<Toast> hide, int autoHideSeconds = 15)
        {
            Message = message ?? throw new ArgumentNullException(nameof(message));
            // The command captures this toast, so the hide callback receives the exact instance to
            // remove.
            HideCommand = new DelegateCommand(() => hide(this));

            // The timer callback runs on a thread-pool thread, so hide may be called off the UI
            // thread; it can also run after HideCommand already hid the toast, so hide must
            // tolerate a second call.
            if (hide == null) throw new ArgumentNullException(nameof(hide));
            // One-shot timer: due after autoHideSeconds (15 by default, so 15000 ms) with an
            // infinite period, so the callback fires at most once.
            _timer = new System.Threading.Timer(_ => hide(this), null, TimeSpan.FromSeconds(autoHideSeconds), System.Threading.Timeout.InfiniteTimeSpan);
        }

        public string Message { get; }

        public ICommand HideCommand { get; }

        public void Dispose()
        {
            // Dispose can be called more than once; only the first call disposes the timer.
            if (_disposed) return;
            // Disposing the timer before it fires stops the automatic hide; HideCommand still
            // works afterwards.
            _timer.Dispose();
            _disposed = true;
        }
    }
}
