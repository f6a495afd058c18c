/*
 * Runs actions on the dispatcher stored in the static Dispatcher property, which must be set
 * before either method is used.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using BraleRa.Wpf.Services;

namespace BraleRa.Wpf.Services
{
    public class ThreadingUiService : IThreadingUiService
    {
        public static Dispatcher Dispatcher{ get; set; }
        public Task Run(Action action)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            // Invoke blocks until the action has run, so the returned task is already complete.
            Dispatcher.Invoke(action);
            return Task.CompletedTask;
        }
        public Task RunAsync(Action action)
        {
            ArgumentNullException.ThrowIfNull(action);
           
            if (Dispatcher == null)
            {
                throw new InvalidOperationException("Dispatcher is not available.");
            }

            // The returned task completes once the queued action has run on the dispatcher thread.
            return Dispatcher.InvokeAsync(action).Task;
        }
        
    }
}
