/*
 * Queues an action on the running WPF application's dispatcher and returns a task that completes
 * after it runs.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using BraleRa.Wpf.Services;


namespace BraleRa.Wpf.Services
{
    
    
    public class WpfDispatcher : IDispatcher
       
    {
        public Task InvokeAsync(Action action) => Application.Current.Dispatcher.InvokeAsync(action).Task;
    }
}
