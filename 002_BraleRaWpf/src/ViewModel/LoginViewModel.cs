/*
 * Holds the dealer code, user name and password entered at login, each marked as required.
 */
namespace BraleRa.Wpf.ViewModel {
    using BraleRa.Wpf.Infrastructure.Base;
    using System.ComponentModel.DataAnnotations;

    public class LoginViewModel : BaseViewModel {
        private string _dealerCode;
        private string _username;
        private string _password;

        /// <summary>
        /// Each setter passes validate: true, so a new value is checked against its Required
        /// attribute, whose ErrorMessage is reported when the value is null or blank.
        /// </summary>
        [Required(ErrorMessage = "Dealer Code is required.")]
        public string DealerCode {
            get => _dealerCode;
            set => SetProperty(ref _dealerCode, value, validate: true);
        }

        [Required(ErrorMessage = "User Name is required.")]
        public string Username
        {
            get => _username;
            set => SetProperty(ref _username, value, validate: true);
        }

        [Required(ErrorMessage = "Password is required.")]
        public string Password {
            get => _password;
            set => SetProperty(ref _password, value, validate: true);
        }
    }

}
