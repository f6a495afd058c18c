/*
 * Builds the add-frame screen for cable, with the constructor doing nothing but loading its
 * markup.
 */
namespace BraleRa.Wpf.Views.BomEditor;

/// <summary>
/// Interaction logic for AddFrameCableView.xaml
/// </summary>
public partial class AddFrameCableView : UserControl
{
    public AddFrameCableView() => InitializeComponent();
}
