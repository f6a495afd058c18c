/*
 * Builds the add-frame screen for bolts and fasteners; its constructor only loads the XAML markup.
 */
namespace BraleRa.Wpf.Views.BomEditor;

/// <summary>
/// Interaction logic for AddFrameBoltsFastenersView.xaml
/// </summary>
public partial class AddFrameBoltsFastenersView : UserControl
{
    public AddFrameBoltsFastenersView() => InitializeComponent();
}
