/*
 * The shell: menus, the job tabs that MainViewModel fills on job load, the toasts and the spinner.
 * Closing the window goes through MainViewModel's close command, which settles folder ownership
 * and shuts the application down, or leaves it open when the user cancels.
 */
using System.ComponentModel;
using System.Windows;
using BraleRa.Wpf.Services;
using BraleRa.Wpf.ViewModels;
using Prism.Commands;

namespace BraleRa.Wpf;

public partial class MainWindow : Window
{
    private bool _closeRequested;

    public MainWindow(MainViewModel mainViewModel, NotificationsViewModel notificationsViewModel, ISpinnerService spinnerService)
    {
        InitializeComponent();
        DataContext = mainViewModel;
        Notifications.DataContext = notificationsViewModel;
        BusySpinner.DataContext = spinnerService;
    }

    protected override async void OnClosing(CancelEventArgs e)
    {
        base.OnClosing(e);

        // A second close while the command runs is the shutdown that the command itself started.
        if (_closeRequested || DataContext is not MainViewModel viewModel)
            return;

        e.Cancel = true;
        _closeRequested = true;
        try
        {
            await ((IAsyncCommand)viewModel.CloseApplicationCommand).ExecuteAsync(null);
        }
        finally
        {
            _closeRequested = false;
        }
    }
}
