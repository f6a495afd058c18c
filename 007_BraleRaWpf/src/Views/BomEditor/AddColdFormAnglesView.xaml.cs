/*
 * Builds the add screen for cold-form angles; its constructor only loads the XAML markup.
 */
using System.Windows.Controls;

namespace BraleRa.Wpf.Views.BomEditor;

/// <summary>
/// Interaction logic for AddColdFormAnglesView.xaml
/// </summary>
public partial class AddColdFormAnglesView : UserControl
{
    public AddColdFormAnglesView() => InitializeComponent();
}
