/*
 * Login control that takes keyboard focus once loaded, so typing reaches it without a click; its
 * data context is set from outside.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace BraleRa.Wpf.Views
{
    public partial class LoginView : UserControl
    {
        public LoginView()
        {
            InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            Focus();
        }
    }
}
