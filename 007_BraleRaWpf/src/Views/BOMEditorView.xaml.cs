/*
 * Page hosting the BOM editor tabs; its view model comes from the Prism container, the designer
 * skips resolution. Each tab's view is chosen by the data templates of the page.
 */
using System.ComponentModel;
using Prism.Ioc;
using BraleRa.Wpf.ViewModels.BomEditor;

namespace BraleRa.Wpf.Views;

/// <summary>
/// Interaction logic for BOMEditorView.xaml
/// </summary>
public partial class BOMEditorView : Page
{
    public BOMEditorView()
    {
        InitializeComponent();

        if (DesignerProperties.GetIsInDesignMode(this))
        {
            return;
        }

        DataContext = ContainerLocator.Container.Resolve<BOMEditorViewModel>();
    }
}
