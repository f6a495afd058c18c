/*
 * Code-behind for the task edit view; it only builds the layout from its markup.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace BraleRa.Wpf.Views;

public partial class TaskEditView : UserControl
{
    public TaskEditView()
    {
        InitializeComponent();
        if (DesignerProperties.GetIsInDesignMode(this))
        {
            return;
        }
    }
}
