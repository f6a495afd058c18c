/*
 * Builds the add-frame screen for trim; its constructor just loads the XAML markup.
 */
namespace BraleRa.Wpf.Views.BomEditor;

/// <summary>
/// Interaction logic for AddFrameTrimView.xaml
/// </summary>
public partial class AddFrameTrimView : UserControl
{
    public AddFrameTrimView() => InitializeComponent();
}
