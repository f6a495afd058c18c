/*
 * Code-behind for the rules page; outside the designer it takes a RulesViewModel from the Prism
 * container as its data context.
 */
using System.ComponentModel;
using System.Windows.Controls;
using Prism.Ioc;
using BraleRa.Wpf.ViewModels;

namespace BraleRa.Wpf.Views;

/// <summary>
/// Interaction logic for RulesView.xaml
/// </summary>
public partial class RulesView : Page
{
    public RulesView()
    {
        InitializeComponent();

        if (DesignerProperties.GetIsInDesignMode(this))
        {
            return;
        }

        DataContext = ContainerLocator.Container.Resolve<RulesViewModel>();
    }
}
