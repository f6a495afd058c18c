/*
 * Shared button identifier strings. The first six are compile-time constants usable in switch
 * cases; the last four are static fields read at run time.
 */
namespace BraleRa.Wpf.Infrastructure
{
    public static class ButtonIDs
    {
        public const string LOGIN = "Login";
        public const string CANCEL = "Cancel";
        public const string OK = "Ok";
        public const string CLOSE = "Close";
        public const string SUBMIT = "Submit";
        public const string ADD = "Add";
        public static string RETRY = "Retry";
        public static string YES = "Yes";
        public static string NO = "No";
        public static string CONTINUE = "Continue";
    }
}
