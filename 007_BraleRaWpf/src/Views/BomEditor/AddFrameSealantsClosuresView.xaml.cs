/*
 * Builds the add-frame screen for sealants and closures, whose constructor simply loads the XAML
 * markup.
 */
namespace BraleRa.Wpf.Views.BomEditor;

/// <summary>
/// Interaction logic for AddFrameSealantsClosuresView.xaml
/// </summary>
public partial class AddFrameSealantsClosuresView : UserControl
{
    public AddFrameSealantsClosuresView() => InitializeComponent();
}
