// The sign-in as App.xaml.cs joins it, without windows: a data folder with users.json served by
// the portal replacement, HttpService on its address, the settings service on a temp folder,
// AuthService, and DialogDriver standing in for the dialog windows (it opens LoginViewModel and
// plays the user's part on it).
using System.Text.Json;
using BraleRa.Wpf.ViewModels;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Logging.Abstractions;
using Prism.Dialogs;

namespace BraleRa.Wpf.Tests.SignIn;

internal sealed class SignInHost : IAsyncDisposable
{
    private const string Users = """
        [
          { "UserName": "jdoe", "Password": "pw1", "FullName": "Zed Doe", "DealerCode": "D1" },
          { "UserName": "asmith", "Password": "pw2", "FullName": "Anna Smith", "DealerCode": "D1" }
        ]
        """;

    private WebApplication? _portal;

    private SignInHost()
    {
        Folder = Directory.CreateTempSubdirectory("signin-").FullName;
        Directory.CreateDirectory(Path.Combine(Folder, "portal"));
        File.WriteAllText(Path.Combine(Folder, "portal", "users.json"), Users);

        SettingsOptions = new SolrifenSettingOptions { DirectoryPath = Path.Combine(Folder, "settings") };
        Settings = NewSettings();
        Http = new HttpService(new NotificationService(new InlineDispatcher(), NullLogger<NotificationService>.Instance),
            Dialogs, NullLogger<HttpService>.Instance);
        Auth = new AuthService(Http, Dialogs, NullLogger<AuthService>.Instance);
        Dialogs.NewLogin = () => new LoginViewModel(Settings, new SpinnerService(NullLogger<SpinnerService>.Instance), Http, Dialogs);
    }

    public string Folder { get; }
    public SolrifenSettingOptions SettingsOptions { get; }
    public SolrifenSettingService Settings { get; }
    public HttpService Http { get; }
    public AuthService Auth { get; }
    public DialogDriver Dialogs { get; } = new();

    public static async Task<SignInHost> StartAsync()
    {
        var host = new SignInHost();
        host._portal = PortalServer.PortalServerApp.Build(Path.Combine(host.Folder, "portal"), "http://127.0.0.1:0");
        await host._portal.StartAsync();
        HttpService.BaseAddress = PortalServer.PortalServerApp.BaseAddress(host._portal).ToString();
        return host;
    }

    /// <summary>A host whose services make no request (HttpService points at no server).</summary>
    public static SignInHost Offline()
    {
        HttpService.BaseAddress = "http://127.0.0.1:9/";
        return new SignInHost();
    }

    /// <summary>The settings as a new start of the program would load them from the file.</summary>
    public SolrifenSettingService NewSettings()
    {
        var service = new SolrifenSettingService(NullLogger<ALTENOR.Common.Services.JsonService<SolrifenSettings>>.Instance,
            new ALTENOR.Common.Helpers.FileOperationRetryHelper(), SettingsOptions);
        service.Load();
        return service;
    }

    public async ValueTask DisposeAsync()
    {
        if (_portal != null)
            await _portal.DisposeAsync();
        try { Directory.Delete(Folder, true); } catch (IOException) { }
    }
}

/// <summary>
/// Shows dialogs the way the dialog window does for a view model: "LoginView" gets a new
/// LoginViewModel (OnDialogOpened, RequestClose routed to the caller's callback) on which User then
/// acts; every other dialog is recorded and closed with OK.
/// </summary>
internal sealed class DialogDriver : IDialogService
{
    public Func<LoginViewModel>? NewLogin { get; set; }

    /// <summary>What the user does in the sign-in dialog; by default, Cancel.</summary>
    public Func<LoginViewModel, Task> User { get; set; } = vm => { vm.CancelCommand.Execute(null); return Task.CompletedTask; };

    public List<(string Name, IDialogParameters Parameters)> Shown { get; } = [];

    public LoginViewModel? LastLogin { get; private set; }

    public Task UserDone { get; private set; } = Task.CompletedTask;

    public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback)
    {
        lock (Shown) Shown.Add((name, parameters));
        if (name != "LoginView")
        {
            callback(new DialogResult(ButtonResult.OK));
            return;
        }

        var viewModel = LastLogin = NewLogin!();
        DialogUtilities.InitializeListener(viewModel, result =>
        {
            viewModel.OnDialogClosed();
            callback(result);
        });
        viewModel.OnDialogOpened(parameters);
        UserDone = Task.Run(() => User(viewModel));
    }

    public string[] Names() { lock (Shown) return Shown.Select(s => s.Name).ToArray(); }

    /// <summary>Types the credentials and presses Login; then Cancel when the dialog is still open and cancel is asked.</summary>
    public static Func<LoginViewModel, Task> Enter(string dealerCode, string userName, string password, bool thenCancel = false) =>
        async viewModel =>
        {
            viewModel.DealerCode = dealerCode;
            viewModel.Username = userName;
            viewModel.Password = password;
            await viewModel.LoginCommand.ExecuteAsync(null);
            if (thenCancel)
                viewModel.CancelCommand.Execute(null);
        };
}
