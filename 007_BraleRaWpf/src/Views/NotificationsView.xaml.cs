/*
 * Loads the XAML for the notifications control; its data context is supplied from outside this
 * class.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace BraleRa.Wpf.Views
{
    /// <summary>
    /// Interaction logic for NotificationsView.xaml
    /// </summary>
    public partial class NotificationsView : UserControl
    {
        public NotificationsView()
        {
            InitializeComponent();

            DesignerProperties.GetIsInDesignMode(this);
        }
    }
}
