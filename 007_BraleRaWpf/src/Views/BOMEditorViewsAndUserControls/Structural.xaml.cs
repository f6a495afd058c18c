/*
 * Hosts a BOM editor section. When a binding pushes a value into one of its CheckBoxes, the
 * handler queues a redraw and layout pass on the dispatcher, so it runs after the current update
 * finishes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace BraleRa.Wpf.Views.BOMEditorViewsAndUserControls;

public partial class Structural : UserControl
{
    public Structural()
    {
        InitializeComponent();
    }

    private void CheckBoxOnTargetUpdated(object sender, DataTransferEventArgs e)
    {
        var checkBoxItem = (CheckBox)sender;
        checkBoxItem.Dispatcher.BeginInvoke(() =>
        {
            checkBoxItem.InvalidateVisual();
            checkBoxItem.UpdateLayout();
        });
    }
}
