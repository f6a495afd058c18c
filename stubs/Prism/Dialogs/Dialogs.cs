// Stands in for the window-free part of Prism.Dialogs (Prism library, not served): dialog parameters and results,
// ButtonResult, IDialogAware, DialogCloseListener, DialogUtilities and IDialogService with its ShowDialog/
// ShowDialogAsync shortcuts. The WPF dialog service that shows the windows is in Wpf/DialogService.cs.
using Prism.Common;

namespace Prism.Dialogs;

public enum ButtonResult
{
    None = 0,
    OK = 1,
    Cancel = 2,
    Abort = 3,
    Retry = 4,
    Ignore = 5,
    Yes = 6,
    No = 7
}

public interface IDialogParameters : IEnumerable<KeyValuePair<string, object>>
{
    void Add(string key, object value);
    bool ContainsKey(string key);
    T GetValue<T>(string key);
    bool TryGetValue<T>(string key, out T value);
}

public class DialogParameters : ParametersBase, IDialogParameters
{
}

public interface IDialogResult
{
    IDialogParameters Parameters { get; }
    ButtonResult Result { get; }
}

public class DialogResult : IDialogResult
{
    public DialogResult()
    {
    }

    public DialogResult(ButtonResult result)
    {
        Result = result;
    }

    public IDialogParameters Parameters { get; set; } = new DialogParameters();

    public ButtonResult Result { get; set; } = ButtonResult.None;
}

public interface IDialogAware
{
    bool CanCloseDialog();
    void OnDialogClosed();
    void OnDialogOpened(IDialogParameters parameters);
    DialogCloseListener RequestClose { get; }
}

/// <summary>The view model's way to ask its dialog to close; the dialog service sets what happens then.</summary>
public class DialogCloseListener
{
    internal Action<IDialogResult>? Callback { get; set; }

    public void Invoke() => Invoke(ButtonResult.None);

    public void Invoke(ButtonResult result) => Invoke(new DialogResult(result));

    public void Invoke(IDialogParameters parameters, ButtonResult result) =>
        Invoke(new DialogResult(result) { Parameters = parameters ?? new DialogParameters() });

    public void Invoke(IDialogResult result) => Callback?.Invoke(result);
}

public static class DialogUtilities
{
    /// <summary>Routes the view model's RequestClose to the given callback (the last call wins).</summary>
    public static void InitializeListener(IDialogAware dialogAware, Action<IDialogResult> callback)
    {
        ArgumentNullException.ThrowIfNull(dialogAware);
        dialogAware.RequestClose.Callback = callback;
    }
}

public interface IDialogService
{
    /// <summary>Shows the dialog registered under <paramref name="name"/> modally; the callback gets its result.</summary>
    void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback);
}

public static class IDialogServiceExtensions
{
    public static void ShowDialog(this IDialogService dialogService, string name, IDialogParameters parameters) =>
        dialogService.ShowDialog(name, parameters, _ => { });

    /// <summary>Completes when the dialog has closed, with its result.</summary>
    public static Task<IDialogResult> ShowDialogAsync(this IDialogService dialogService, string name, IDialogParameters? parameters = null)
    {
        var tcs = new TaskCompletionSource<IDialogResult>(TaskCreationOptions.RunContinuationsAsynchronously);
        dialogService.ShowDialog(name, parameters ?? new DialogParameters(), result => tcs.TrySetResult(result));
        return tcs.Task;
    }
}
