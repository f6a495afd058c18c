/*
 * Drives the sign-in dialog. When opened, it fills the dealer code and user name from saved
 * settings. Login posts the entered credentials, and on a non-null reply it saves those two values
 * (never the password) and closes with OK, passing the reply as a parameter. Cancel closes the
 * dialog with no reply.
 */
using BraleRa.Wpf.Model;
using BraleRa.Wpf.Services;
using BraleRa.Wpf.Services.PrismDialogService;
using BraleRa.Wpf.ViewModels.Bases;
using ALTENOR.Common.Dto;
using Prism.Commands;
using Prism.Dialogs;
using System.ComponentModel.DataAnnotations;
using System.Net;
using System.Windows.Input;

namespace BraleRa.Wpf.ViewModels
{
    public class LoginViewModel : DialogViewModelBase
    {
        private readonly ISolrifenSettingService _solrifenSettingService;
        private readonly IHttpService _httpService;
        private readonly IDialogService _dialogService;
        private string _dealerCode;
        private string _password;
        private string _username;

        public LoginViewModel(
            ISolrifenSettingService solrifenSettingService,
            ISpinnerService spinnerService,
            IHttpService httpService,
            IDialogService dialogService)
        {
            _solrifenSettingService = solrifenSettingService ?? throw new ArgumentNullException(nameof(solrifenSettingService));
            _httpService = httpService ?? throw new ArgumentNullException(nameof(httpService));
            _dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));

            // The can-execute check always returns true, so the command never disables itself.
            LoginCommand = new AsyncDelegateCommand(OnLoginAsync, () => true);
            CancelCommand = new DelegateCommand(OnCancel);
        }

        protected override string DefaultTitle => "Login";

        [Required(ErrorMessage = "Dealer Code is required.")]
        public string DealerCode
        {
            get => _dealerCode;
            set => SetProperty(ref _dealerCode, value, nameof(DealerCode));
        }

        [Required(ErrorMessage = "User Name is required.")]
        public string Username
        {
            get => _username;
            set => SetProperty(ref _username, value, nameof(Username));
        }

        [Required(ErrorMessage = "Password is required.")]
        public string Password
        {
            get => _password;
            set => SetProperty(ref _password, value, nameof(Password));
        }

        public IAsyncCommand LoginCommand { get; }

        public ICommand CancelCommand { get; }

        public override void OnDialogOpened(IDialogParameters parameters)
        {
            // Only the dealer code and user name are restored; the password always starts empty.
            DealerCode = _solrifenSettingService.Settings.LastUsedDealerCode;
            Username = _solrifenSettingService.Settings.LastUsedUserName;
            base.OnDialogOpened(parameters);
        }

        /// <summary>
        /// Attempts login via the HTTP service
        /// and handles busy state and success/failure scenarios.
        /// </summary>
        private async Task OnLoginAsync()
        {
            IsBusy = true;
            try
            {
                // The password passes through NetworkCredential and is read back from its Password
                // property, which yields the same plain text.
                var authCredentials = new AuthCredentials
                {
                    DealerCode = DealerCode,
                    Password = new NetworkCredential(string.Empty, Password).Password,
                    Username = Username
                };

                LoginResponseDto response = await _httpService
                    .PostAsync<LoginResponseDto>("login", authCredentials);

                // Busy is cleared before the settings are saved and the dialog closes; the finally
                // block clears it again on every path.
                IsBusy = false;

                // A null reply leaves the dialog open and shows no message.
                if (response is not null)
                {
                    _solrifenSettingService.Settings.LastUsedDealerCode = DealerCode;
                    _solrifenSettingService.Settings.LastUsedUserName = Username;
                    await _solrifenSettingService.SaveAsync();

                    // The caller reads the server reply under the key "HttpResponse".
                    RequestClose.Invoke(new DialogParameters { { "HttpResponse", response } }, ButtonResult.OK);
                }
            }
            catch (Exception ex)
            {
                // Every exception, including network failures, is shown under the same "Invalid
                // Credentials" title.
                await _dialogService.ShowErrorDialogAsync("Invalid Credentials", ex);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Closes the dialog with Cancel and no parameters, and leaves the saved settings
        /// unchanged.
        /// </summary>
        private void OnCancel() => RequestClose.Invoke(ButtonResult.Cancel);
    }
}
