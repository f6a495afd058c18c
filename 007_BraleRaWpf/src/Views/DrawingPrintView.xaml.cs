/*
 * Loads the XAML for a drawing print control; no data context is assigned here, so it comes from
 * the hosting element.
 */
using System.ComponentModel;
using System.Windows.Controls;


namespace BraleRa.Wpf.Views
{
    /// <summary>
    /// Interaction logic for DrawingPrintView.xaml
    /// </summary>
    public partial class DrawingPrintView : UserControl
    {
        public DrawingPrintView()
        {
            InitializeComponent();

            DesignerProperties.GetIsInDesignMode(this);
        }
    }
}
