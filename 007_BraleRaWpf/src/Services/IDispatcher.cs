namespace BraleRa.Wpf.Services
{
    /// <summary>
    /// Provides a abstraction layer over the WPF Dispatcher class.
    /// </summary>
    public interface IDispatcher
    {
        /// <summary>
        /// Executes the specified delegate asynchronously on the dispatcher associated with the current application.
        /// </summary>
        /// <param name="action">The delegate to invoke.</param>
        Task InvokeAsync(Action action);
    }
}
