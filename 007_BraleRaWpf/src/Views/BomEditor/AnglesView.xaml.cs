/*
 * Lists angles; the constructor only loads the view's XAML markup.
 */
namespace BraleRa.Wpf.Views.BomEditor;

/// <summary>
/// Interaction logic for AnglesView.xaml
/// </summary>
public partial class AnglesView
{
    public AnglesView() => InitializeComponent();
}
