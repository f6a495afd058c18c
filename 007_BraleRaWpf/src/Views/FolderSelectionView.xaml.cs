/*
 * Code-behind for a WPF user control whose constructor only builds the layout defined in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace BraleRa.Wpf.Views
{
    /// <summary>
    /// Interaction logic for FolderSelectionView.xaml
    /// </summary>
    public partial class FolderSelectionView : UserControl
    {
        public FolderSelectionView()
        {
            InitializeComponent();
        }
    }
}
