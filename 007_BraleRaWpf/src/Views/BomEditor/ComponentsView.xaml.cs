/*
 * Lists components, and its constructor only loads the view's XAML markup.
 */
namespace BraleRa.Wpf.Views.BomEditor;

/// <summary>
/// Interaction logic for ComponentsView.xaml
/// </summary>
public partial class ComponentsView
{
    public ComponentsView() => InitializeComponent();
}
