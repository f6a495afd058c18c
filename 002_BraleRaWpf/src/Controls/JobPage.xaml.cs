/*
 * Code-behind for the job page; it only loads the XAML, and the markup and its bindings do the
 * rest.
 */
using System.Windows.Controls;
using BraleRa.Wpf.Model;
using BraleRa.Wpf.Services;
using BraleRa.Wpf.ViewModel;
using Serilog;

namespace BraleRa.Wpf.Controls;

/// <summary>
///     Interaction logic for JobPage.xaml
/// </summary>
public partial class JobPage
{
    public JobPage() { InitializeComponent(); }
}
