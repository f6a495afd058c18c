/*
 * Lists plates, with the constructor only loading the view's XAML markup.
 */
namespace BraleRa.Wpf.Views.BomEditor;

/// <summary>
/// Interaction logic for PlatesView.xaml
/// </summary>
public partial class PlatesView
{
    public PlatesView() => InitializeComponent();
}
