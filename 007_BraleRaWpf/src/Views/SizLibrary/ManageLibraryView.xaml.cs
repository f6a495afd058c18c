using System.Windows.Controls;

namespace BraleRa.Wpf.Views.SizLibrary;

/// <summary>
/// Interaction logic for ManageLibraryView.xaml
/// </summary>
public partial class ManageLibraryView : UserControl
{
    public ManageLibraryView() => InitializeComponent();
}
