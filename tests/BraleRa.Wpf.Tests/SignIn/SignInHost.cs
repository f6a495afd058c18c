// The sign-in as App.xaml.cs joins it, without windows: the program's services over a portal whose
// users.json holds two users, the sign-in dialog hosted (LoginViewModel, cancelled unless the user
// is told what to enter).
using Microsoft.Extensions.Logging.Abstractions;

namespace BraleRa.Wpf.Tests.SignIn;

internal sealed class SignInHost : ProgramRig
{
    private SignInHost() : base("signin")
    {
        AddUsers(new("jdoe", "Zed Doe", DealerCode: "D1", Password: "pw1"), new("asmith", "Anna Smith", DealerCode: "D1", Password: "pw2"));
        JoinServices();
        Dialogs.Host<LoginViewModel>("LoginView");
    }

    public static async Task<SignInHost> StartAsync()
    {
        var host = new SignInHost();
        await host.StartPortalAsync();
        return host;
    }

    /// <summary>A host whose services make no request (HttpService points at no server).</summary>
    public static SignInHost Offline() => new();

    /// <summary>The settings as a new start of the program would load them from the file.</summary>
    public SolrifenSettingService NewSettings()
    {
        var service = new SolrifenSettingService(NullLogger<ALTENOR.Common.Services.JsonService<SolrifenSettings>>.Instance,
            new ALTENOR.Common.Helpers.FileOperationRetryHelper(), Get<SolrifenSettingOptions>());
        service.Load();
        return service;
    }

    /// <summary>In the next sign-in dialog the user types the credentials and presses Login; then Cancel when the dialog is still open and cancel is asked.</summary>
    public void UserEnters(string dealerCode, string userName, string password, bool thenCancel = false) =>
        Dialogs.Host<LoginViewModel>("LoginView", async viewModel =>
        {
            viewModel.DealerCode = dealerCode;
            viewModel.Username = userName;
            viewModel.Password = password;
            await viewModel.LoginCommand.ExecuteAsync(null);
            if (thenCancel)
                viewModel.CancelCommand.Execute(null);
        });
}
