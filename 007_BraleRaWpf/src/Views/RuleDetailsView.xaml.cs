/*
 * Code-behind for the rule details view; it only builds the layout from its markup and adds no
 * behaviour of its own.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace BraleRa.Wpf.Views;

/// <summary>
/// Interaction logic for RuleDetailsView.xaml
/// </summary>
public partial class RuleDetailsView : UserControl
{
    public RuleDetailsView()
    {
        InitializeComponent();
        if (DesignerProperties.GetIsInDesignMode(this))
        {
            return;
        }
    }
}
