/*
 * Holds the logged-in session and the employee list as properties set through SetProperty. Login
 * shows the "LoginView" dialog and, on OK with a LoginResponseDto under "HttpResponse", stores the
 * session and the employees sorted by FullName on the static Instance before invoking the caller's
 * callback. ContinueIfLoggedInAsync runs an action directly when the session is current, and
 * otherwise requests login first. The constructor assigns Instance, so the most recently
 * constructed service is the one whose state every login updates.
 */
using BraleRa.Wpf.Infrastructure.Base;
using BraleRa.Wpf.ViewModels;
using ALTENOR.Common.Dto;
using ALTENOR.Common.Extensions;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Prism.Common;
using Prism.Dialogs;

namespace BraleRa.Wpf.Services;

public class AuthService : BaseService, IAuthService
{
    private readonly IHttpService _httpServiceInstance;
    private readonly IDialogService _dialogService;
    private SessionDto? _session;
    private ObservableCollection<PersonDto>? _employees;
    private readonly ILogger<AuthService> _logger;

    /// <summary>
    /// Login methods write through this static reference, not through the instance they were called
    /// on.
    /// </summary>
    public static AuthService Instance { get; set; }

    public SessionDto? Session
    {
        get => _session;
        set => SetProperty(ref _session, value);
    }

    public AuthService(IHttpService httpServiceInstance, IDialogService dialogService, ILogger<AuthService> logger)
    {
        _httpServiceInstance = httpServiceInstance;
        _dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
        Instance = this;
        _logger = logger;
    }

    public ObservableCollection<PersonDto> Employees
    {
        get => _employees;
        set => SetProperty(ref _employees, value);
    }

    /// <summary>
    /// Logs in to the server and opens a session for the application.
    /// </summary>
    /// <param name="callback">This will run after the user is logged in. If the application should continue, true is returned.
    /// If the application should exit, false is returned.</param>
    public async Task LoginAsync(Action<bool> callback)
    {
        var loginResult = await _dialogService.ShowDialogAsync("LoginView");
        // On OK without a usable response, no callback is invoked at all.
        if (loginResult.Result == ButtonResult.OK)
        {
            if (loginResult.Parameters.TryGetValue("HttpResponse", out LoginResponseDto response) && response != null)
            {
                Instance.Session = response.Session;
                Instance.Employees = new ObservableCollection<PersonDto>(response.Employees.OrderBy(e => e.FullName));
                callback.Invoke(true);
            }
        }
        else
            callback.Invoke(false);
    }

    /// <summary>
    /// Both callbacks default to null but are invoked without a check, so callers must supply the
    /// one for whichever outcome occurs.
    /// </summary>
    public async Task LoginWithCancelCloseAppAsync(Action<bool> parameterCallbackLogin = null, Action<bool> parameterCallbackCancel = null)
    {
        var loginResult = await _dialogService.ShowDialogAsync("LoginView");
        if (loginResult.Result == ButtonResult.OK)
        {
            if (loginResult.Parameters.TryGetValue("HttpResponse", out LoginResponseDto response) && response != null)
            {
                Instance.Session = response.Session;
                Instance.Employees = new ObservableCollection<PersonDto>(response.Employees.OrderBy(e => e.FullName));
                parameterCallbackLogin.Invoke(true);
            }
        }
        else
        {
            parameterCallbackCancel.Invoke(false);
        }
    }

    public async Task LoginAttemptAsync(string dialogResult, LoginViewModel loginViewModel, Action<bool> callback)
    {
    }

    public async Task ContinueIfLoggedInAsync(Func<Task> action)
    {
        // A session counts as current until 10 seconds after ExpirationTime: with expiration at
        // 12:00:00 UTC, 12:00:05 runs the action directly and 12:00:11 asks for login.
        if (Instance.Session is null || Instance.Session.ExpirationTime < DateTime.UtcNow.AddSeconds(-10))
        {
            var loggedIn = false;
            await LoginAsync(x => loggedIn = x);
            if (loggedIn)
            {
                // Awaited on the calling thread, as on the valid-session path below.
                await action();
                _logger.LogInformation($"{action.Method.Name} was executed when already logged in.");
            }
        }
        else
        {
            // The valid-session path awaits the action, so its exceptions reach the caller.
            await action();
        }
    }

    public async Task<DateTime?> KeepSessionAlive()
    {
        // Calls the "session/keepalive" endpoint and returns the server time it sends back.
        var serverTime = await _httpServiceInstance.GetAsync<DateTime>("session/keepalive");
        return serverTime;
    }
}
