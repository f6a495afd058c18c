/*
 * Page holding the bill-of-materials and assembly controls; its BOMViewModel comes from the Prism
 * container, the designer skips resolution.
 */
using System.ComponentModel;
using Prism.Ioc;
using BraleRa.Wpf.ViewModels;

namespace BraleRa.Wpf.Views;

/// <summary>
/// Interaction logic for BOMView.xaml
/// </summary>
public partial class BOMView : Page
{
    public BOMView()
    {
        InitializeComponent();

        if (DesignerProperties.GetIsInDesignMode(this))
        {
            return;
        }

        DataContext = ContainerLocator.Container.Resolve<BOMViewModel>();
    }
}
