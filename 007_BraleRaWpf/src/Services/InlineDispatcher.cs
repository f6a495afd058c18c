using System.Windows;

namespace BraleRa.Wpf.Services;

/// <summary>
/// Provides a dispatcher implementation that executes actions immediately on the current thread, without marshaling
/// them to another thread or message pump.
/// </summary>
/// <remarks>InlineDispatcher is useful in scenarios where thread affinity or message queuing is not required,
/// such as unit testing or single-threaded applications. It implements IDispatcher by invoking actions synchronously
/// and returning a completed Task.</remarks>
public class InlineDispatcher : IDispatcher
{
	/// <summary>
	/// Executes the specified action synchronously on the current thread.
	/// </summary>
	/// <param name="action">The action to execute. This delegate must not be null.</param>
	/// <returns>A completed <see cref="Task"/> object that represents the completion of the operation.</returns>
	public Task InvokeAsync(Action action)
	{
		// Exceptions from the action propagate synchronously to the caller instead of coming back
		// as a faulted task.
		action.Invoke();
		return Task.CompletedTask;
	}
}
