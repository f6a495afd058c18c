/*
 * Lists trim items, with the constructor doing nothing but loading its markup.
 */
namespace BraleRa.Wpf.Views.BomEditor;

/// <summary>
/// Interaction logic for TrimView.xaml
/// </summary>
public partial class TrimView : UserControl
{
    public TrimView() => InitializeComponent();
}
