// Stands in for Prism.Dialogs.DialogService (Prism.Wpf, not served): shows the view registered under a dialog name
// inside the registered IDialogWindow, with its view model as data context. The view model (IDialogAware) gets
// OnDialogOpened before the window shows, may refuse closing through CanCloseDialog, closes the window through its
// RequestClose listener, and gets OnDialogClosed; the caller's callback then receives the result.
using System.ComponentModel;
using System.Windows;
using Prism.Ioc;

namespace Prism.Dialogs;

public class DialogService : IDialogService
{
    private readonly IContainerProvider _container;

    public DialogService(IContainerProvider container)
    {
        _container = container;
    }

    public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback)
    {
        parameters ??= new DialogParameters();
        var dialogWindow = _container.Resolve<IDialogWindow>();

        var content = CreateView(name, out var viewModel);
        ConfigureDialogWindowEvents(dialogWindow, viewModel, callback);
        viewModel.OnDialogOpened(parameters);
        dialogWindow.Content = content;
        dialogWindow.DataContext = viewModel;

        if (dialogWindow.Owner == null)
        {
            dialogWindow.Owner = Application.Current?.Windows.OfType<Window>()
                .FirstOrDefault(w => w.IsActive && !ReferenceEquals(w, dialogWindow));
        }

        dialogWindow.ShowDialog();
    }

    private object CreateView(string name, out IDialogAware viewModel)
    {
        var registration = _container.Resolve<IEnumerable<DialogRegistration>>().LastOrDefault(r => r.Name == name)
            ?? throw new InvalidOperationException($"No dialog is registered under the name '{name}'.");

        var view = _container.Resolve(registration.ViewType);
        var element = view as FrameworkElement;
        if (element != null && element.DataContext == null)
            element.DataContext = _container.Resolve(registration.ViewModelType);

        viewModel = (element?.DataContext ?? view) as IDialogAware
            ?? throw new InvalidOperationException($"The view model of dialog '{name}' must implement IDialogAware.");
        return view;
    }

    private static void ConfigureDialogWindowEvents(IDialogWindow dialogWindow, IDialogAware viewModel, Action<IDialogResult> callback)
    {
        void RequestCloseHandler(IDialogResult result)
        {
            dialogWindow.Result = result;
            dialogWindow.Close();
        }

        RoutedEventHandler? loadedHandler = null;
        loadedHandler = (_, _) =>
        {
            dialogWindow.Loaded -= loadedHandler;
            DialogUtilities.InitializeListener(viewModel, RequestCloseHandler);
        };
        dialogWindow.Loaded += loadedHandler;

        CancelEventHandler? closingHandler = null;
        closingHandler = (_, e) =>
        {
            if (!viewModel.CanCloseDialog())
                e.Cancel = true;
        };
        dialogWindow.Closing += closingHandler;

        EventHandler? closedHandler = null;
        closedHandler = (_, _) =>
        {
            dialogWindow.Closed -= closedHandler;
            dialogWindow.Closing -= closingHandler;
            viewModel.OnDialogClosed();
            dialogWindow.Result ??= new DialogResult();
            callback?.Invoke(dialogWindow.Result);
            dialogWindow.DataContext = null;
            dialogWindow.Content = null!;
        };
        dialogWindow.Closed += closedHandler;
    }
}

public static class DialogContainerRegistryExtensions
{
    /// <summary>The window type dialogs are shown in (a new window for each dialog).</summary>
    public static IContainerRegistry RegisterDialogWindow<TWindow>(this IContainerRegistry registry) where TWindow : IDialogWindow =>
        registry.Register(typeof(IDialogWindow), typeof(TWindow));

    /// <summary>What Prism's application registers by itself: the event aggregator and the dialog service.</summary>
    public static IContainerRegistry RegisterRequiredTypes(this IContainerRegistry registry) =>
        registry.RegisterSingleton(typeof(Prism.Events.IEventAggregator), typeof(Prism.Events.EventAggregator))
            .RegisterSingleton(typeof(IDialogService), typeof(DialogService));
}
