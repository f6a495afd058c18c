/*
 * Page that hosts a DXF viewer and re-fits the drawing whenever the page resizes or the fit button
 * is clicked. Both paths go through one helper.
 */
using Prism.Ioc;
using BraleRa.Wpf.ViewModels;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BraleRa.Wpf.Views
{
    /// <summary>
    /// Interaction logic for DxfView.xaml
    /// </summary>
    public partial class DxfView: Page
    {
        public DxfView()
        {
            InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            SizeChanged += (object sender, SizeChangedEventArgs args) =>
            {
                FitDxfFileToScreen();
            };
        }

        private void OnFitToPageButtonClicked(object sender, MouseButtonEventArgs e)
        {
            FitDxfFileToScreen();
        }

        private void FitDxfFileToScreen()
        {
            // Acts only when the viewer's context is a DxfFileViewerViewModel, so a resize before
            // that context exists is ignored.
            if (DxfFileViewerControl.DataContext is DxfFileViewerViewModel viewModel)
            {
                viewModel.DxfFileHelper.FitToScreen();
            }
        }
    }
}
