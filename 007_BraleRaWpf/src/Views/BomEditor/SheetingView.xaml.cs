/*
 * Lists sheeting items, and construction only loads the view's XAML markup.
 */
namespace BraleRa.Wpf.Views.BomEditor;

/// <summary>
/// Interaction logic for SheetingView.xaml
/// </summary>
public partial class SheetingView
{
    public SheetingView() => InitializeComponent();
}
