using System.Windows.Controls;

namespace BraleRa.Wpf.Views;

/// <summary>
/// Interaction logic for AboutView.xaml
/// </summary>
public partial class AboutView : UserControl
{
    public AboutView() => InitializeComponent();
}
