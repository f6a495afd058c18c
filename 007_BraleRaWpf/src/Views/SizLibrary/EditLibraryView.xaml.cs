using System.Windows.Controls;

namespace BraleRa.Wpf.Views.SizLibrary;

/// <summary>
/// Interaction logic for EditLibraryView.xaml
/// </summary>
public partial class EditLibraryView : UserControl
{
    public EditLibraryView() => InitializeComponent();
}
