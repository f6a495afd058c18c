/*
 * Lists secondary items; the constructor just loads the XAML-defined content.
 */
namespace BraleRa.Wpf.Views.BomEditor;

/// <summary>
/// Interaction logic for SecondaryView.xaml
/// </summary>
public partial class SecondaryView : UserControl
{
    public SecondaryView() => InitializeComponent();
}
