// Stands in for Prism.Commands.DelegateCommandBase and IAsyncCommand (Prism library, not served): the ICommand base
// whose RaiseCanExecuteChanged tells bound controls to ask CanExecute again.
using System.Windows.Input;

namespace Prism.Commands;

public abstract class DelegateCommandBase : ICommand
{
    // CanExecuteChanged is raised on the thread that created the command (the UI thread for view models).
    private readonly SynchronizationContext? _synchronizationContext = SynchronizationContext.Current;

    public virtual event EventHandler? CanExecuteChanged;

    protected virtual void OnCanExecuteChanged()
    {
        var handler = CanExecuteChanged;
        if (handler == null)
            return;
        if (_synchronizationContext != null && _synchronizationContext != SynchronizationContext.Current)
            _synchronizationContext.Post(_ => handler(this, EventArgs.Empty), null);
        else
            handler(this, EventArgs.Empty);
    }

    public void RaiseCanExecuteChanged() => OnCanExecuteChanged();

    void ICommand.Execute(object? parameter) => Execute(parameter);

    bool ICommand.CanExecute(object? parameter) => CanExecute(parameter);

    protected abstract void Execute(object? parameter);

    protected abstract bool CanExecute(object? parameter);
}

public interface IAsyncCommand : ICommand
{
    Task ExecuteAsync(object? parameter);
}
