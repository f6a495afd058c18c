/*
 * Page that takes a DrawingsViewModel from the Prism container and asks it to fetch its data
 * whenever the page raises Loaded.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Prism.Ioc;
using BraleRa.Wpf.ViewModels;

namespace BraleRa.Wpf.Views
{
    /// <summary>
    /// Interaction logic for DrawingsView.xaml
    /// </summary>
    public partial class DrawingsView : Page
    {
        public DrawingsView()
        {
           InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            InitializeComponent();

            DataContext = ContainerLocator.Container.Resolve<DrawingsViewModel>();

            Loaded += ControlLoaded;
        }

        /// <summary>
        /// Loaded can fire again each time the page re-enters the visual tree, so the data is
        /// fetched on every load, not once.
        /// </summary>
        private async void ControlLoaded(object sender, RoutedEventArgs e)
        {
            if (DataContext is DrawingsViewModel viewModel)
            {
                await viewModel.GetDataAsync();
            }
        }
    }
}
