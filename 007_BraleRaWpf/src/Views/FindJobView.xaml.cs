using System.Windows;
using System.Windows.Controls;

namespace BraleRa.Wpf.Views
{
    /// <summary>
    /// Interaction logic for FindJobView.xaml
    /// </summary>
    public partial class FindJobView : UserControl
    {
        public FindJobView()
        {
            // Builds the search controls and results table from the XAML; named elements are null
            // before this call.
            InitializeComponent();
        }
    }
}
