/*
 * Lists structural items; the constructor only loads the XAML markup that defines this user
 * control.
 */
using System.Windows.Controls;

namespace BraleRa.Wpf.Views.BomEditor;

/// <summary>
/// Interaction logic for StructuralView.xaml
/// </summary>
public partial class StructuralView : UserControl
{
    public StructuralView() => InitializeComponent();
}
