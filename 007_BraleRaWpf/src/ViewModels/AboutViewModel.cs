/*
 * Backs the About dialog. It builds two display strings, the assembly's version and the configured
 * portal API endpoint, in the constructor and again each time the dialog opens. It also offers
 * commands to close, to open the log and then close, and to raise a sample error dialog through
 * the dialog service.
 */
using CoreUtils.Services;
using BraleRa.Wpf.ViewModels.Bases;
using Prism.Commands;
using Prism.Dialogs;
using System.Configuration;
using System.Security.Authentication;
using System.Windows.Input;
using System.Reflection;
using BraleRa.Wpf.Services.PrismDialogService;

namespace BraleRa.Wpf.ViewModels;

public class AboutViewModel : DialogViewModelBase
{
    private readonly ILogService _logServiceInstance;
    private readonly IDialogService _dialogService;

    public string? ApplicationVersion { get; private set; }
    public string? PortalApiEndpoint { get; private set; }

    public AboutViewModel(ILogService logService, IDialogService dialogService)
    {
        _logServiceInstance = logService ?? throw new ArgumentNullException(nameof(logService));
        _dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
        CloseCommand = new DelegateCommand(OnCloseExecute);
        OpenLogCommand = new DelegateCommand(OpenLogExecute);
        TestErrorDialogCommand = new DelegateCommand(ShowTestErrorDialog);
        ApplicationVersion = GetApplicationVersion();
        PortalApiEndpoint = GetPortalApiEndpoint();
    }

    private void OpenLogExecute()
    {
        _logServiceInstance.OpenLog();
        RequestClose.Invoke(ButtonResult.Cancel);
    }

    private void OnCloseExecute()
    {
        RequestClose.Invoke(ButtonResult.Cancel);
    }

    private void ShowTestErrorDialog()
    {
        string errorMessage = "We encountered an issue while trying to connect to the server.";
        // A fixed message and an AuthenticationException let the error dialog be shown without a
        // real failure.
        var exception = new AuthenticationException("Synthetic test exception for error dialog validation.");

        _dialogService.ShowErrorDialog(errorMessage, exception);
    }

    public override void OnDialogOpened(IDialogParameters parameters)
    {
        base.OnDialogOpened(parameters);
        // These are recomputed on every open as well as in the constructor, so each showing reads
        // the values at that moment.
        ApplicationVersion = GetApplicationVersion();
        PortalApiEndpoint = GetPortalApiEndpoint();
    }

    public ICommand CloseCommand { get; }
    public ICommand OpenLogCommand { get; }
    public ICommand TestErrorDialogCommand { get; }

    // ReSharper disable once MemberCanBePrivate.Global
    internal string GetApplicationVersion()
    {
        var assembly = Assembly.GetExecutingAssembly();
        // The informational version is cut at the first '+', so "1.2.3+abc" yields "1.2.3". A
        // missing attribute gives null and falls through to the fallback text below.
        var version = assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()
            ?.InformationalVersion.Split('+')[0];

        if (string.IsNullOrWhiteSpace(version))
        {
            return "Could not load assembly version.";
        }

        return $"{assembly.GetName().Name} version: {version}";
    }

    // ReSharper disable once MemberCanBePrivate.Global
    internal string GetPortalApiEndpoint()
    {
        var apiEndpoint = ConfigurationManager.AppSettings["HostBaseAddress"] ?? "Not Configured";
        // A missing HostBaseAddress app setting yields "Not Configured". The returned text begins
        // with a line break.
        return $"\nPortal API endpoint: {apiEndpoint}";
    }

    protected override string DefaultTitle => "About";
}
