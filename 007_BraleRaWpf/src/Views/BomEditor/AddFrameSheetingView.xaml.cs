/*
 * Builds the add-frame screen for sheeting; the constructor only initialises the XAML-defined
 * content.
 */
namespace BraleRa.Wpf.Views.BomEditor;

/// <summary>
/// Interaction logic for AddFrameSheetingView.xaml
/// </summary>
public partial class AddFrameSheetingView : UserControl
{
    public AddFrameSheetingView() => InitializeComponent();
}
