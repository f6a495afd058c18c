namespace BraleRa.Wpf.Tests;

/// <summary>
/// The user at the dialog windows the code opens by name, answering at once; every dialog is kept
/// in <see cref="Shown"/>. A hosted dialog (<see cref="Host{TViewModel}(string, Func{TViewModel, Task}?)"/>)
/// opens as its window would: its view model made by <see cref="Container"/>, opened, its
/// RequestClose routed once through OnDialogClosed to the caller; then the next script given for
/// that name acts on it as the user, and a dialog still open after it is cancelled (aborted when
/// the script failed; <see cref="DoneAsync"/> rethrows the failure). A confirmation presses the
/// offered button named <see cref="Press"/>; every other dialog answers OK.
/// </summary>
public sealed class TestDialogs : IDialogService
{
    private readonly Dictionary<string, (Type ViewModel, Queue<Func<IDialogAware, Task>> Scripts)> _hosted = [];
    private readonly List<Task> _scripts = [];

    public IContainerProvider Container { get; set; } = null!;

    public List<ShownDialog> Shown { get; } = [];

    /// <summary>The text of the button the user presses in a confirmation dialog.</summary>
    public string Press { get; set; } = "Yes";

    /// <summary>The messages of the error dialogs shown, in order.</summary>
    public List<string> Errors => Messages("ErrorDialogView", "UserFriendlyErrorMessage");

    /// <summary>The messages of the confirmation dialogs shown, in order.</summary>
    public List<string> Confirms => Messages("ConfirmationDialogView", "ConfirmDialogMessage");

    public string[] Names() { lock (Shown) return Shown.Select(s => s.Name).ToArray(); }

    /// <summary>The view model of the last hosted dialog of this type.</summary>
    public T Opened<T>() { lock (Shown) return Shown.Select(s => s.ViewModel).OfType<T>().Last(); }

    /// <summary>Hosts the dialog of that name; a script, when given, acts on its next opening not yet scripted.</summary>
    public void Host<TViewModel>(string name, Func<TViewModel, Task>? script = null) where TViewModel : IDialogAware
    {
        if (!_hosted.TryGetValue(name, out var hosted) || hosted.ViewModel != typeof(TViewModel))
            _hosted[name] = hosted = (typeof(TViewModel), new());
        if (script != null)
            hosted.Scripts.Enqueue(viewModel => script((TViewModel)viewModel));
    }

    public void Host<TViewModel>(string name, Action<TViewModel> script) where TViewModel : IDialogAware =>
        Host<TViewModel>(name, viewModel => { script(viewModel); return Task.CompletedTask; });

    public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback)
    {
        if (!_hosted.TryGetValue(name, out var hosted))
        {
            Record(new(name, parameters, null));
            callback(new DialogResult(name == "ConfirmationDialogView"
                ? parameters.GetValue<IList<DialogButtonOption>>("ConfirmDialogButtons").Single(b => b.Text == Press).Result
                : ButtonResult.OK));
            return;
        }

        var viewModel = (IDialogAware)Container.Resolve(hosted.ViewModel);
        Record(new(name, parameters, viewModel));
        var closed = 0;
        DialogUtilities.InitializeListener(viewModel, result =>
        {
            if (Interlocked.Exchange(ref closed, 1) == 1) return;
            viewModel.OnDialogClosed();
            callback(result);
        });
        viewModel.OnDialogOpened(parameters);
        hosted.Scripts.TryDequeue(out var script);
        var acting = ActAsync();
        lock (_scripts) _scripts.Add(acting);

        async Task ActAsync()
        {
            var unfinished = ButtonResult.Cancel;
            try
            {
                if (script != null) await script(viewModel);
            }
            catch
            {
                unfinished = ButtonResult.Abort;
                throw;
            }
            finally
            {
                if (Volatile.Read(ref closed) == 0) viewModel.RequestClose.Invoke(unfinished);
            }
        }
    }

    /// <summary>Rethrows what a script's assertions found.</summary>
    public Task DoneAsync() { lock (_scripts) return Task.WhenAll(_scripts.ToArray()); }

    private void Record(ShownDialog dialog) { lock (Shown) Shown.Add(dialog); }

    private List<string> Messages(string name, string key)
    {
        lock (Shown) return Shown.Where(s => s.Name == name).Select(s => s.Parameters.GetValue<string>(key)).ToList();
    }
}

public sealed record ShownDialog(string Name, IDialogParameters Parameters, IDialogAware? ViewModel)
{
    public void Deconstruct(out string name, out IDialogParameters parameters) => (name, parameters) = (Name, Parameters);
}
