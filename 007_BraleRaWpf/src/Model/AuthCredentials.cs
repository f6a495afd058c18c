/*
 * Carries a dealer code, user name and password as nullable strings.
 */
namespace BraleRa.Wpf.Model
{
    public class AuthCredentials
    {
        public string? DealerCode { get; set; }
        public string? Username { get; set; }
        public string? Password { get; set; }
    }
}
