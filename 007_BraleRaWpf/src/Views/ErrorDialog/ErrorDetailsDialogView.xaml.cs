using System.Windows.Controls;

namespace BraleRa.Wpf.Views.ErrorDialog;

/// <summary>
/// Interaction logic for ErrorDetailsDialogView.xaml
/// </summary>
public partial class ErrorDetailsDialogView : UserControl
{
    public ErrorDetailsDialogView() => InitializeComponent();
}
