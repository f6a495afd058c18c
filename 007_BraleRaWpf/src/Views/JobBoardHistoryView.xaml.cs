/*
 * Loads the XAML for the job-board history control; its data context is supplied from outside this
 * class.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace BraleRa.Wpf.Views;

/// <summary>
/// Interaction logic for JobBoardHistoryView.xaml
/// </summary>
public partial class JobBoardHistoryView : UserControl
{
    public JobBoardHistoryView()
    {
        InitializeComponent();

        DesignerProperties.GetIsInDesignMode(this);
    }
}
