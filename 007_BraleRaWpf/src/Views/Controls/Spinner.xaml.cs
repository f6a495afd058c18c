/*
 * Code-behind that only builds the XAML content; it sets no data context and handles no events.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace BraleRa.Wpf.Views.Controls;

public partial class Spinner : UserControl
{
    public Spinner()
    {
        InitializeComponent();
        if (DesignerProperties.GetIsInDesignMode(this))
        {
            // Don't resolve
            return;
        }
    }
}
