/*
 * Code-behind that only loads the XAML for the task editing control.
 */
using System.Windows;
using System.Windows.Controls;
using Serilog;

namespace BraleRa.Wpf.Controls;

/// <summary>
///     Interaction logic for TaskEdit.xaml
/// </summary>
public partial class TaskEdit
{
    public TaskEdit() { InitializeComponent(); }
}
