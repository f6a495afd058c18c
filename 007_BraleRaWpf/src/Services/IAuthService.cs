/*
 * Declares an authentication service contract: login calls that take a bool callback, session and
 * employee state, a session keep-alive call, and a static AuthService instance property.
 */
using System.Collections.ObjectModel;
using BraleRa.Wpf.ViewModels;
using ALTENOR.Common.Dto;

namespace BraleRa.Wpf.Services;

public interface IAuthService
{
	ObservableCollection<PersonDto>? Employees { get; set; }
	Task LoginAsync(Action<bool> callback);
	Task LoginAttemptAsync(string? dialogResult, LoginViewModel loginViewModel, Action<bool> callback);
	Task ContinueIfLoggedInAsync(Func<Task> action);
	Task<DateTime?> KeepSessionAlive();
	SessionDto? Session { get; set; }
	public static AuthService? Instance { get; set; }
}
