/*
 * Creates the add-frame screen for plates; construction only loads the XAML-defined layout.
 */
namespace BraleRa.Wpf.Views.BomEditor;

/// <summary>
/// Interaction logic for AddFramePlatesView.xaml
/// </summary>
public partial class AddFramePlatesView : UserControl
{
    public AddFramePlatesView() => InitializeComponent();
}
