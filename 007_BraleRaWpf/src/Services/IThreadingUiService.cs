namespace BraleRa.Wpf.Services
{
    public interface IThreadingUiService
    {
        /// <summary>
        /// Unlike RunAsync, its summary does not state which thread it uses.
        /// </summary>
        Task Run(Action action);

        /// <summary>
        /// Runs the specified action asynchronously on the UI thread.
        /// </summary>
        /// <param name="action">The action to execute.</param>
        /// <returns>A task representing the asynchronous operation.</returns>
        Task RunAsync(Action action);
    }
}
