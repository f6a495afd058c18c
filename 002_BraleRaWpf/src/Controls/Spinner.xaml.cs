/*
 * Code-behind that only loads the XAML for the busy spinner.
 */
using System.Windows;
using System.Windows.Controls;

namespace BraleRa.Wpf.Controls;

/// <summary>
///     Interaction logic for Spinner.xaml
/// </summary>
public partial class Spinner
{
    public Spinner() { InitializeComponent(); }
}
