/*
 * Code-behind for the tasks page: outside the designer it resolves a TasksViewModel from the Prism
 * container and asks it to fetch data on load.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Prism.Ioc;
using BraleRa.Wpf.ViewModels;

namespace BraleRa.Wpf.Views;

public partial class TasksView : Page
{
    public TasksView()
    {
        InitializeComponent();
        if (DesignerProperties.GetIsInDesignMode(this))
        {
            return;
        }
        DataContext = ContainerLocator.Container.Resolve<TasksViewModel>();
        // Subscribing after DataContext is set lets the handler find the view model; Loaded can
        // fire more than once, refetching each time.
        Loaded += ControlLoaded;
    }

    private async void ControlLoaded(object sender, RoutedEventArgs e)
    {
        if (DataContext is TasksViewModel viewModel)
        {
            await viewModel.GetDataAsync();
        }
    }
}
