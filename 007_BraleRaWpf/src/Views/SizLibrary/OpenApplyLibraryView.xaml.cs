using System.Windows.Controls;

namespace BraleRa.Wpf.Views.SizLibrary;

/// <summary>
/// Interaction logic for OpenApplyLibraryView.xaml
/// </summary>
public partial class OpenApplyLibraryView : UserControl
{
    public OpenApplyLibraryView() => InitializeComponent();
}
