/*
 * Code-behind for a WPF user control that holds no logic beyond loading its markup-defined
 * content.
 */
using System.Windows;
using System.Windows.Controls;

namespace BraleRa.Wpf.Views
{
    /// <summary>
    /// Interaction logic for ConfirmationDialogView.xaml
    /// </summary>
    public partial class ConfirmationDialogView : UserControl
    {
        public ConfirmationDialogView()
        {
            InitializeComponent();
        }
    }
}
