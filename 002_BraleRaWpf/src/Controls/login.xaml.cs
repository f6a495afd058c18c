/*
 * Moves keyboard focus to the login control when its Loaded event fires, after XAML
 * initialization.
 */
using System.Windows;
using System.Windows.Controls;

namespace BraleRa.Wpf.Controls;
public partial class Login : UserControl
{
    public Login()
    {
        InitializeComponent();
        Loaded += OnLoaded;
    }

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        Focus();
    }
}
