/*
 * Loads the XAML for the job-board edit control; its data context is supplied from outside this
 * class.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace BraleRa.Wpf.Views;

/// <summary>
/// Interaction logic for JobBoardEditView.xaml
/// </summary>
public partial class JobBoardEditView : UserControl
{
    public JobBoardEditView()
    {
        InitializeComponent();

        DesignerProperties.GetIsInDesignMode(this);
    }
}
