/*
 * Creates the add-frame screen for secondary items by loading its XAML markup when constructed.
 */
namespace BraleRa.Wpf.Views.BomEditor;

/// <summary>
/// Interaction logic for AddFrameSecondaryView.xaml
/// </summary>
public partial class AddFrameSecondaryView : UserControl
{
    public AddFrameSecondaryView() => InitializeComponent();
}
