/*
 * Creates the add-frame screen for structural items, with construction limited to loading its
 * markup.
 */
namespace BraleRa.Wpf.Views.BomEditor;

/// <summary>
/// Interaction logic for AddFrameStructuralView.xaml
/// </summary>
public partial class AddFrameStructuralView : UserControl
{
    public AddFrameStructuralView() => InitializeComponent();
}
