/*
 * Code-behind that only loads the XAML for the online folder selection control.
 */
using System.Windows.Controls;

namespace BraleRa.Wpf.Controls;

/// <summary>
///     Interaction logic for OnlineFolderSelection.xaml
/// </summary>
public partial class OnlineFolderSelection
{
    public OnlineFolderSelection() { InitializeComponent(); }
}
