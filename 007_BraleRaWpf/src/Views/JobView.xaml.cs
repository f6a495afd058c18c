/*
 * Page whose data context is a JobViewModel resolved from the Prism container; the designer skips
 * resolution.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Prism.Ioc;
using BraleRa.Wpf.ViewModels;

namespace BraleRa.Wpf.Views
{
    public partial class JobView : Page
    {
        public JobView()
        {
            InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            // The container's registration decides whether separate page instances share one view
            // model.
            DataContext = ContainerLocator.Container.Resolve<JobViewModel>();

            Loaded += ControlLoaded;
        }

        private async void ControlLoaded(object sender, RoutedEventArgs e)
        {
            if (DataContext is JobViewModel viewModel)
            {
                await viewModel.GetDataAsync();
            }
        }
    }
}
