/*
 * Code-behind for the Assembly user control; it only builds the layout defined in its markup and
 * adds no further behaviour.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace BraleRa.Wpf.Views.Controls;

/// <summary>
/// Interaction logic for Assembly.xaml
/// </summary>
public partial class Assembly : UserControl
{
    public Assembly()
    {
        InitializeComponent();
        if (DesignerProperties.GetIsInDesignMode(this))
        {
            return;
        }
    }
}
