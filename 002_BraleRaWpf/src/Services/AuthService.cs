/*
 * Holds the login session and the employee list in the shared Instance, and other view models read
 * Employees for task assignment. Login shows a login dialog prefilled with the last dealer code
 * and user name. LoginAttempt validates the input, posts the credentials, stores the session and
 * employees, and reports the outcome through a callback. ContinueIfLoggedIn runs an action at once
 * when the session is still valid, and otherwise only after a successful login.
 */
using CommunityToolkit.Mvvm.Messaging;
using BraleRa.Wpf.Model;
using BraleRa.Wpf.Model.API;
using BraleRa.Wpf.ViewModel;
using System;
using System.Collections.Concurrent;
using BraleRa.Wpf.Infrastructure.Base;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace BraleRa.Wpf.Services
{
    /// <summary>
    /// Deriving from BaseViewModel lets Session and Employees raise change notifications.
    /// </summary>
    public class AuthService : BaseViewModel
    {
        private SessionDto _session;
        private ObservableCollection<PersonDto> _employees;
        /// <summary>
        /// The static methods read and write the session through this single instance.
        /// </summary>
        public static AuthService Instance { get; } = new();

        public SessionDto Session
        {
            get => _session;
            set => SetProperty(ref _session, value);
        }

        public ObservableCollection<PersonDto> Employees
        {
            get => _employees;
            set => SetProperty(ref _employees, value);
        }

        public static void Login(Action<bool> callback)
        {
            var vm = new LoginViewModel();
            vm.DealerCode = BraleRa.Wpf.Properties.Settings.Default.LastUsedDealerCode;
            vm.Username = BraleRa.Wpf.Properties.Settings.Default.LastUsedUsername;
            
            // The dialog's result string goes to LoginAttempt together with the same view model.
            DialogService.ShowDialog(
                vm,
                new DialogButton[] {},
                "Login",
                async dialogResult => await LoginAttempt(dialogResult, vm, callback));
        }

        public static async Task LoginAttempt(string dialogResult, LoginViewModel loginViewModel, Action<bool> callback)
        {
            // Any result other than "Login" closes the dialog and reports failure.
            if (dialogResult != "Login")
            {
                DialogService.Clear();
                callback.Invoke(false);
                return;
            }

            // On this path the dialog is reopened and the callback is not invoked.
            if (loginViewModel.Username == null
                || loginViewModel.DealerCode == null
                || loginViewModel.Password == null
                || loginViewModel.Password.Length == 0)
            {
                NotificationService.ShowError("Login information is incomplete.");
                Serilog.Log.Error("Login information is incomplete.");

                // Show the initial dialog again with error notifier.
                DialogService.RestoreDialog();
                return;
            }

            try
            {
                SpinnerService.Engage();

                var requestObj = new AuthCredentials
                {
                    DealerCode = loginViewModel.DealerCode,
                    Password = new System.Net.NetworkCredential(string.Empty, loginViewModel.Password).Password,
                    Username = loginViewModel.Username
                };

                var result = await HttpService.Post<LoginResponseDto>("login", requestObj);

                if (result != null)
                {
                    Instance.Session = result.Session;
                    Instance.Employees = result.Employees;

                    // The callback runs before the dialog is cleared.
                    callback.Invoke(true);
                    DialogService.Clear();
                }
                else
                {
                    // Show the initial dialog again with error notifier.
                    DialogService.RestoreDialog();

                    callback.Invoke(false);
                }
            }
            catch (Exception ex)
            {
                NotificationService.ShowError(ex.ToString());
                Serilog.Log.Error(ex.Message);

                // Show the initial dialog again with error notifier.
                DialogService.RestoreDialog();
            }
            finally
            {
                // The dealer code and user name are saved whatever the outcome, so the next Login
                // prefills them. The password is never stored.
                BraleRa.Wpf.Properties.Settings.Default.LastUsedDealerCode = loginViewModel.DealerCode;
                BraleRa.Wpf.Properties.Settings.Default.LastUsedUsername = loginViewModel.Username;
                BraleRa.Wpf.Properties.Settings.Default.Save();

                Serilog.Log.Information("Successfully logged user "+loginViewModel.Username+".");

                SpinnerService.Release();
            }
        }

        public static async Task ContinueIfLoggedIn(Func<Task> action)
        {
            // The login prompt appears only once the expiration time is more than ten seconds
            // before now: a session that expired 5 seconds ago still runs the action, but one that
            // expired 11 seconds ago prompts a login.
            if (Instance.Session == null
                || Instance.Session.ExpirationTime < DateTime.UtcNow.AddSeconds(-10))
            {
                Login(
                    async x =>
                    {
                        if (x)
                        {
                            // After a login the action is awaited on the calling thread and its errors
                            // are reported here, because this method has already returned.
                            try
                            {
                                await action();
                            }
                            catch (Exception ex)
                            {
                                NotificationService.ShowError(ex.ToString());
                                Serilog.Log.Error(ex.Message);
                            }
                            Serilog.Log.Information(action.Method.Name + " was executed when already logged in.");
                        }
                    });

                return;
            }

            await action.Invoke();
        }
    }
}
