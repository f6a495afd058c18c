/*
 * Code-behind for the bill-of-materials user control; it only builds the layout from its markup
 * and adds no behaviour.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace BraleRa.Wpf.Views.Controls;

/// <summary>
/// Interaction logic for BillOfMaterials.xaml
/// </summary>
public partial class BillOfMaterials : UserControl
{
    public BillOfMaterials()
    {
        InitializeComponent();
        if (DesignerProperties.GetIsInDesignMode(this))
        {
            return;
        }
    }
}
