/*
 * Code-behind for a job picker. It resolves JobSelectViewModel from the container and filters the
 * "JobsCvs" collection view by the text in FilterTextBox. A job is kept when its JobNumber or
 * ProjectName contains that text, ignoring case. Both text input and key release refresh the view,
 * so the filter runs again as the user types.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Prism.Ioc;
using BraleRa.Wpf.Model;
using BraleRa.Wpf.ViewModels;

namespace BraleRa.Wpf.Views.Controls;
public partial class JobSelection : UserControl
{
    
    #region Constructors
    public JobSelection()
    {
        InitializeComponent();
        if (DesignerProperties.GetIsInDesignMode(this))
        {
            return;
        }
        DataContext = ContainerLocator.Container.Resolve<JobSelectViewModel>();
    }
    #endregion
    #region Methods
    private void JobsCvs_OnFilter(object sender, FilterEventArgs e)
    {
        // Items that are not JobModel are always hidden.
        if (e.Item is not JobModel item)
        {
            e.Accepted = false;
            return;
        }
        // A null JobNumber or ProjectName counts as no match. Empty filter text matches any job
        // with a non-null field, and "ab" matches JobNumber "JAB-1".
        e.Accepted = (item.JobNumber?.Contains(FilterTextBox.Text, StringComparison.InvariantCultureIgnoreCase) == true ||
                     item.ProjectName?.Contains(FilterTextBox.Text, StringComparison.InvariantCultureIgnoreCase) == true);
    }
    private void FilterTextBox_OnTextInput(object sender, TextCompositionEventArgs e)
    {
        ((CollectionViewSource)FindResource("JobsCvs")).View.Refresh();
    }
    /// <summary>
    /// Key release also catches edits such as Backspace, which produce no text input.
    /// </summary>
    private void FilterTextBox_OnKeyUp(object sender, KeyEventArgs e)
    {
        ((CollectionViewSource)FindResource("JobsCvs")).View.Refresh();
    }
    #endregion
}
