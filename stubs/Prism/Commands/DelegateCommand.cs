// Stands in for Prism.Commands.DelegateCommand and DelegateCommand<T> (Prism library, not served): a command that
// runs a delegate, with an optional CanExecute delegate (none means always executable).
namespace Prism.Commands;

public class DelegateCommand : DelegateCommandBase
{
    private readonly Action _executeMethod;
    private readonly Func<bool> _canExecuteMethod;

    public DelegateCommand(Action executeMethod)
        : this(executeMethod, () => true)
    {
    }

    public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod)
    {
        _executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
        _canExecuteMethod = canExecuteMethod ?? throw new ArgumentNullException(nameof(canExecuteMethod));
    }

    public void Execute() => _executeMethod();

    public bool CanExecute() => _canExecuteMethod();

    protected override void Execute(object? parameter) => Execute();

    protected override bool CanExecute(object? parameter) => CanExecute();
}

public class DelegateCommand<T> : DelegateCommandBase
{
    private readonly Action<T> _executeMethod;
    private readonly Func<T, bool> _canExecuteMethod;

    public DelegateCommand(Action<T> executeMethod)
        : this(executeMethod, _ => true)
    {
    }

    public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
    {
        _executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
        _canExecuteMethod = canExecuteMethod ?? throw new ArgumentNullException(nameof(canExecuteMethod));
    }

    public void Execute(T parameter) => _executeMethod(parameter);

    public bool CanExecute(T parameter) => _canExecuteMethod(parameter);

    // The command parameter from the binding is cast to T (a null parameter gives default(T)).
    protected override void Execute(object? parameter) => Execute(parameter is null ? default! : (T)parameter);

    protected override bool CanExecute(object? parameter) => CanExecute(parameter is null ? default! : (T)parameter);
}
