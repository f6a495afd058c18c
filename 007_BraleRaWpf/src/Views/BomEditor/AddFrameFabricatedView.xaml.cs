/*
 * Creates the add-frame screen for fabricated items by loading its XAML markup in the constructor.
 */
namespace BraleRa.Wpf.Views.BomEditor;

/// <summary>
/// Interaction logic for AddFrameFabricatedView.xaml
/// </summary>
public partial class AddFrameFabricatedView : UserControl
{
    public AddFrameFabricatedView() => InitializeComponent();
}
