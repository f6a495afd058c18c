// Stands in for Prism.Dialogs.IDialogWindow (Prism.Wpf, not served): the window a dialog view is shown in; the
// program registers its own window type with RegisterDialogWindow.
using System.ComponentModel;
using System.Windows;

namespace Prism.Dialogs;

public interface IDialogWindow
{
    object Content { get; set; }
    void Close();
    Window? Owner { get; set; }
    void Show();
    bool? ShowDialog();
    object? DataContext { get; set; }
    event RoutedEventHandler? Loaded;
    event EventHandler? Closed;
    event CancelEventHandler? Closing;
    IDialogResult Result { get; set; }
    Style? Style { get; set; }
}
