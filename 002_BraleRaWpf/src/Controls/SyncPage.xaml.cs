/*
 * Updates the sync view model's IsAnyItemChecked flag from checkbox events on file rows. Checking
 * a row whose File is selected sets the flag to true. Unchecking a row whose File is not selected
 * sets it to false. Each event sets the flag directly and does not look at the other rows.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using BraleRa.Wpf.Model;
using BraleRa.Wpf.Services;
using BraleRa.Wpf.ViewModel;
using Serilog;

namespace BraleRa.Wpf.Controls;

/// <summary>
///     Interaction logic for SyncPage.xaml
/// </summary>
public partial class SyncPage
{
    public SyncPage() { InitializeComponent(); }

    private void JobChecked(object sender, RoutedEventArgs e)
    {
        // The row's File comes from the sender's DataContext, and a sender without one is ignored.
        var job = (sender as FrameworkElement)?.DataContext as File;
        if (job is not null)
            if (job.IsSelected)
            {
                var viewModel = DataContext as SynchronizationViewModel;
                viewModel!.IsAnyItemChecked = true;
            }
    }


    private void JobUnChecked(object sender, RoutedEventArgs e)
    {
        var job = (sender as FrameworkElement)?.DataContext as File;
        if (job is not null)
            if (job.IsSelected == false)
            {
                var viewModel = DataContext as SynchronizationViewModel;
                viewModel!.IsAnyItemChecked = false;
            }
    }
}
