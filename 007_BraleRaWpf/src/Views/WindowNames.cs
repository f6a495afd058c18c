/*
 * Window name constants; nameof makes MainWindow equal the string "MainWindow".
 */
namespace BraleRa.Wpf.Views
{
    public static class WindowNames
    {
        public const string MainWindow = nameof(MainWindow);
    }
}
