/*
 * Code-behind that only loads the XAML for the tasks page.
 */
using System.Windows;
using System.Windows.Controls;

namespace BraleRa.Wpf.Controls;

/// <summary>
///     Interaction logic for TasksPage.xaml
/// </summary>
public partial class TasksPage
{
    public TasksPage() { InitializeComponent(); }
}
