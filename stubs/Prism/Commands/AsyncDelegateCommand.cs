// Stands in for Prism.Commands.AsyncDelegateCommand and AsyncDelegateCommand<T> (Prism library, not served): a command
// that awaits a Task-returning delegate and, while it runs, reports itself not executable so a second click does not
// start it again.
namespace Prism.Commands;

public class AsyncDelegateCommand : DelegateCommandBase, IAsyncCommand
{
    private readonly Func<Task> _executeMethod;
    private readonly Func<bool> _canExecuteMethod;
    private bool _isExecuting;

    public AsyncDelegateCommand(Func<Task> executeMethod)
        : this(executeMethod, () => true)
    {
    }

    public AsyncDelegateCommand(Func<Task> executeMethod, Func<bool> canExecuteMethod)
    {
        _executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
        _canExecuteMethod = canExecuteMethod ?? throw new ArgumentNullException(nameof(canExecuteMethod));
    }

    public bool IsExecuting
    {
        get => _isExecuting;
        private set
        {
            _isExecuting = value;
            RaiseCanExecuteChanged();
        }
    }

    public bool CanExecute() => !IsExecuting && _canExecuteMethod();

    /// <summary>
    /// Unlike Prism's command, this stub takes no cancellation token and has no Catch handler, so
    /// exceptions from the delegate always reach the awaiting caller.
    /// </summary>
    public async Task Execute()
    {
        try
        {
            IsExecuting = true;
            await _executeMethod();
        }
        finally
        {
            IsExecuting = false;
        }
    }

    public Task ExecuteAsync(object? parameter) => Execute();

    protected override async void Execute(object? parameter) => await Execute();

    protected override bool CanExecute(object? parameter) => CanExecute();
}

public class AsyncDelegateCommand<T> : DelegateCommandBase, IAsyncCommand
{
    private readonly Func<T, Task> _executeMethod;
    private bool _isExecuting;

    public AsyncDelegateCommand(Func<T, Task> executeMethod)
    {
        _executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
    }

    public bool IsExecuting
    {
        get => _isExecuting;
        private set
        {
            _isExecuting = value;
            RaiseCanExecuteChanged();
        }
    }

    public async Task Execute(T parameter)
    {
        try
        {
            IsExecuting = true;
            await _executeMethod(parameter);
        }
        finally
        {
            IsExecuting = false;
        }
    }

    public Task ExecuteAsync(object? parameter) => Execute(parameter is null ? default! : (T)parameter);

    protected override async void Execute(object? parameter) => await ExecuteAsync(parameter);

    /// <summary>
    /// Only IsExecuting decides here; Prism's AsyncDelegateCommand&lt;T&gt; can also take a
    /// Func&lt;T, bool&gt; can-execute delegate.
    /// </summary>
    protected override bool CanExecute(object? parameter) => !IsExecuting;
}
