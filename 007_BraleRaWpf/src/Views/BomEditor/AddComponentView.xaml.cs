/*
 * Builds the add screen for components; its constructor only loads the XAML markup.
 */
using System.Windows.Controls;

namespace BraleRa.Wpf.Views.BomEditor;

/// <summary>
/// Interaction logic for AddComponentView.xaml
/// </summary>
public partial class AddComponentView : UserControl
{
    public AddComponentView() => InitializeComponent();
}
