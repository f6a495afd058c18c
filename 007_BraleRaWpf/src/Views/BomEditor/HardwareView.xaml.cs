/*
 * Lists hardware items; construction does nothing beyond loading the XAML markup.
 */
namespace BraleRa.Wpf.Views.BomEditor;

/// <summary>
/// Interaction logic for HardwareView.xaml
/// </summary>
public partial class HardwareView : UserControl
{
    public HardwareView() => InitializeComponent();
}
