/*
 * Resolves a ComponentViewModel from the Prism container as the data context, but skips this in
 * the designer so design mode never touches the container.
 */
using System.Windows.Controls;
using Prism.Ioc;
using BraleRa.Wpf.ViewModels;
using System.ComponentModel;

namespace BraleRa.Wpf.Views
{
    /// <summary>
    /// Interaction logic for ComponentView.xaml
    /// </summary>
    public partial class ComponentView : UserControl
    {
        public ComponentView()
        {
            InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            DataContext = ContainerLocator.Container.Resolve<ComponentViewModel>();
        }
    }
}
