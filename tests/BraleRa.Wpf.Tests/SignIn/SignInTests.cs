// The start's sign-in (AuthService.LoginWithCancelCloseAppAsync, which
// MainViewModel.DefaultAppStartLoginAsync calls, -> LoginView/LoginViewModel -> POST login through
// HttpService) against the portal replacement; the expired-session rule of
// ContinueIfLoggedInAsync; the keepalive.
using System.Net;

namespace BraleRa.Wpf.Tests.SignIn;

public class SignInTests
{
    /// <summary>
    /// Bounds each sign-in, so a dialog that is never answered fails the test instead of hanging
    /// it.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(20);

    [Fact]
    public async Task Start_SignIn_KeepsSessionAndEmployees_AndRemembersNames()
    {
        await using var host = await SignInHost.StartAsync();
        // The script has to be queued before the login call, because that call opens LoginView and
        // waits for it.
        host.UserEnters("D1", "jdoe", "pw1");
        bool? loggedIn = null, cancelled = null;

        // The first callback gets the login result and the second the cancel result; a variable
        // still null means its callback never ran.
        await host.Auth.LoginWithCancelCloseAppAsync(ok => loggedIn = ok, ok => cancelled = ok).WaitAsync(Wait);

        Assert.True(loggedIn);
        Assert.Null(cancelled);
        Assert.Equal(["LoginView"], host.Dialogs.Names());
        // The instance resolved from the container is also the static one.
        Assert.Same(host.Auth, AuthService.Instance);
        Assert.Equal("jdoe", host.Auth.Session!.UserName);
        Assert.True(host.Auth.Session.ExpirationTime > DateTime.UtcNow);
        // Both users of the portal, ordered by full name: "Anna Smith" comes before "Zed Doe" even
        // though jdoe signed in.
        Assert.Equal(["Anna Smith", "Zed Doe"], host.Auth.Employees.Select(e => e.FullName));
        Assert.False(host.Dialogs.Opened<ViewModels.LoginViewModel>().IsBusy);

        // The next start fills the dialog with the names used, never the password.
        var next = new ViewModels.LoginViewModel(host.NewSettings(), new SpinnerService(Microsoft.Extensions.Logging.Abstractions.NullLogger<SpinnerService>.Instance), host.Http, host.Dialogs);
        // Opening reads the last-used names from the settings file that NewSettings loads again.
        next.OnDialogOpened(new DialogParameters());
        Assert.Equal(("D1", "jdoe", null), (next.DealerCode, next.Username, next.Password));
        Assert.Equal("Login", next.Title);
    }

    [Fact]
    public async Task WrongPassword_ShowsInvalidCredentials_KeepsDialogOpen_ThenCancelClosesProgram()
    {
        await using var host = await SignInHost.StartAsync();
        // The failed login leaves the dialog open, so the script then presses Cancel.
        host.UserEnters("D1", "jdoe", "wrong", thenCancel: true);
        bool? loggedIn = null, cancelled = null;

        await host.Auth.LoginWithCancelCloseAppAsync(ok => loggedIn = ok, ok => cancelled = ok).WaitAsync(Wait);

        Assert.Null(loggedIn);
        // Only the cancel callback runs, with false; the login callback is never called.
        Assert.False(cancelled);
        Assert.Null(host.Auth.Session);
        // The error dialog is the second dialog, opened over the still-open LoginView.
        Assert.Equal(["LoginView", "ErrorDialogView"], host.Dialogs.Names());
        var error = host.Dialogs.Shown[1].Parameters;
        Assert.Equal("Invalid Credentials", error.GetValue<string>("UserFriendlyErrorMessage"));
        Assert.Equal(HttpStatusCode.Unauthorized, Assert.IsType<HttpRequestException>(error.GetValue<Exception>("ErrorException")).StatusCode);
        // A failed sign-in stores no last-used user name.
        Assert.Null(host.NewSettings().Settings.LastUsedUserName);
        Assert.False(host.Dialogs.Opened<ViewModels.LoginViewModel>().IsBusy);
    }

    /// <summary>
    /// ContinueIfLoggedInAsync: a session counts until 10 s after its
    /// expiration; otherwise the sign-in dialog opens (here cancelled) and the action does not run.
    /// </summary>
    [Theory]
    [InlineData(null, true)]
    [InlineData(600, false)]
    [InlineData(-5, false)]
    [InlineData(-15, true)]
    public async Task ContinueIfLoggedIn_RunsActionOnlyWhileSessionIsCurrent(int? expiresInSeconds, bool asksSignIn)
    {
        await using var host = SignInHost.Offline();
        // 600 s still valid; -5 s already past but inside the 10 s grace; -15 s beyond it; null
        // means no session.
        host.Auth.Session = expiresInSeconds is { } s
            ? new SessionDto(Guid.NewGuid(), "jdoe", DateTime.UtcNow.AddSeconds(s), false)
            : null;
        var ran = false;

        await host.Auth.ContinueIfLoggedInAsync(() => { ran = true; return Task.CompletedTask; }).WaitAsync(Wait);

        // The Offline host's LoginView has no script, so it is cancelled and nothing is requested.
        Assert.Equal(asksSignIn ? ["LoginView"] : [], host.Dialogs.Names());
        Assert.Equal(!asksSignIn, ran);
    }

    [Fact]
    public async Task ContinueIfLoggedIn_ExpiredSession_SignsInAgain_ThenRunsAction()
    {
        await using var host = await SignInHost.StartAsync();
        // Expired five minutes ago, well past the grace, so signing in again (as asmith) is
        // needed.
        host.Auth.Session = new SessionDto(Guid.NewGuid(), "jdoe", DateTime.UtcNow.AddMinutes(-5), false);
        host.UserEnters("D1", "asmith", "pw2");
        var ran = new TaskCompletionSource();

        await host.Auth.ContinueIfLoggedInAsync(() => { ran.TrySetResult(); return Task.CompletedTask; }).WaitAsync(Wait);

        // Awaited with its own bound, so a run that never happens fails here instead of hanging.
        await ran.Task.WaitAsync(Wait);
        Assert.Equal("asmith", host.Auth.Session!.UserName);
        Assert.True(host.Auth.Session.ExpirationTime > DateTime.UtcNow);
    }

    [Fact]
    public async Task ContinueIfLoggedIn_AfterSignIn_ReturnsOnlyOnceTheActionHasRun()
    {
        await using var host = await SignInHost.StartAsync();
        host.UserEnters("D1", "jdoe", "pw1");
        var ran = false;

        // The action sets ran only after a 200 ms delay, so seeing it set right after this await
        // shows the call awaited the action rather than just starting it.
        await host.Auth.ContinueIfLoggedInAsync(async () => { await Task.Delay(200); ran = true; }).WaitAsync(Wait);

        Assert.True(ran);
    }

    /// <summary>GET session/keepalive answers the server time for the signed-in client only.</summary>
    [Fact]
    public async Task KeepSessionAlive_AnswersServerTime_OnlyAfterSignIn()
    {
        await using var host = await SignInHost.StartAsync();

        // Before any sign-in the portal answers 401, and it surfaces as HttpRequestException.
        var refused = await Assert.ThrowsAsync<HttpRequestException>(() => host.Auth.KeepSessionAlive());
        Assert.Equal(HttpStatusCode.Unauthorized, refused.StatusCode);

        host.UserEnters("D1", "jdoe", "pw1");
        // Both callbacks are ignored; only the session the sign-in leaves matters here.
        await host.Auth.LoginWithCancelCloseAppAsync(_ => { }, _ => { }).WaitAsync(Wait);
        var serverTime = await host.Auth.KeepSessionAlive();

        // Compared in UTC and allowed one minute either way for clock drift.
        Assert.InRange(serverTime!.Value.ToUniversalTime(), DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddMinutes(1));
    }
}
