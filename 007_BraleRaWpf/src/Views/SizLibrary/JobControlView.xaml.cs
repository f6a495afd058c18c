/*
 * Code-behind for the job control view; outside the designer it takes a JobControlViewModel from
 * the Prism container as its data context.
 */
using System.ComponentModel;
using System.Windows.Controls;
using Prism.Ioc;
using BraleRa.Wpf.ViewModels.SizLibrary;

namespace BraleRa.Wpf.Views.SizLibrary;

/// <summary>
/// Interaction logic for JobControlView.xaml
/// </summary>
public partial class JobControlView : UserControl
{
    public JobControlView()
    {
        InitializeComponent();
        if (DesignerProperties.GetIsInDesignMode(this))
        {
            return;
        }
        DataContext = ContainerLocator.Container.Resolve<JobControlViewModel>();
    }
}
