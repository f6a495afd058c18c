// Stands in for Microsoft.Xaml.Behaviors.Core.ActionCommand (Microsoft.Xaml.Behaviors.Wpf, not served): an always
// executable command that runs an action, with or without the command parameter.
using System.Windows.Input;

namespace Microsoft.Xaml.Behaviors.Core;

public sealed class ActionCommand : ICommand
{
    private readonly Action<object?> _action;

    public ActionCommand(Action action)
    {
        ArgumentNullException.ThrowIfNull(action);
        _action = _ => action();
    }

    public ActionCommand(Action<object?> action)
    {
        _action = action ?? throw new ArgumentNullException(nameof(action));
    }

    public event EventHandler? CanExecuteChanged
    {
        add { }
        remove { }
    }

    public bool CanExecute(object? parameter) => true;

    public void Execute(object? parameter) => _action(parameter);
}
