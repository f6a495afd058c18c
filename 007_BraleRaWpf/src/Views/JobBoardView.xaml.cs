/*
 * Page that resolves a JobBoardViewModel from the Prism container and runs its initial list
 * command each time the page becomes visible.
 */
using Prism.Ioc;
using BraleRa.Wpf.ViewModels;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace BraleRa.Wpf.Views;

/// <summary>
/// Interaction logic for JobBoardView.xaml
/// </summary>
public partial class JobBoardView : Page
{
    public JobBoardView()
    {
        InitializeComponent();

        if (DesignerProperties.GetIsInDesignMode(this))
        {
            return;
        }

        DataContext = ContainerLocator.Container.Resolve<JobBoardViewModel>();
    }

    public void JobBoardViewOnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        // Reacts only to becoming visible, not to hiding, so each return to the page reloads the
        // list.
        if (IsVisible)
        {
            if (DataContext is JobBoardViewModel viewModel)
            {
                viewModel.GetJobBoardListInitiallyCommand.Execute(null);
            }
        }
    }
}
