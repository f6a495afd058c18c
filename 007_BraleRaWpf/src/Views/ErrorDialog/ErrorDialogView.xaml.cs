/*
 * Code-behind for the error dialog view; it only builds the layout from its markup and adds no
 * behaviour of its own.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace BraleRa.Wpf.Views.ErrorDialog;

/// <summary>
/// Interaction logic for ErrorDialogView.xaml
/// </summary>
public partial class ErrorDialogView : UserControl
{
    public ErrorDialogView()
    {
        InitializeComponent();
        if (DesignerProperties.GetIsInDesignMode(this))
        {
            return;
        }
    }
}
