/*
 * Code-behind for a DXF drawing view that gives its drawing canvas to the view model and passes
 * mouse input on to that view model's DxfFileHelper. Whenever a DxfFileViewerViewModel becomes the
 * data context, it receives DrawerCanvas through SetCanvas. Each mouse handler then forwards its
 * sender and event args unchanged. While the data context is anything else, mouse input is
 * ignored.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BraleRa.Wpf.ViewModels;

namespace BraleRa.Wpf.Views.Controls;

public partial class DxfFileViewer : UserControl
{
    public DxfFileViewer()
    {
        InitializeComponent();
        // In the designer the early return skips the subscription, so no view model ever receives
        // the canvas there.
        if (DesignerProperties.GetIsInDesignMode(this))
        {
            return;
        }
        
       
        
        // The handler runs on each data context change, so a view model that replaces an earlier
        // one also receives DrawerCanvas.
        DataContextChanged += OnDataContextChanged;
    }
    
    private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (DataContext is DxfFileViewerViewModel viewModel)
        {
            viewModel.SetCanvas(DrawerCanvas);
        }
    }

    #region Events

    private void DxfFileViewerOnMouseWheel(object sender, MouseWheelEventArgs e)
    {
        if (DataContext is DxfFileViewerViewModel viewModel)
        {
            // The sender passed on is the element this handler is attached to, not the view model.
            viewModel.DxfFileHelper.OnMouseWheel(sender,e);
        }
    }

    private void DxfFileViewerOnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        if (DataContext is DxfFileViewerViewModel viewModel)
        {
            viewModel.DxfFileHelper.OnMouseLeftButtonDown(sender,e);
        }
    }

    private void DxfFileViewerOnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
        if (DataContext is DxfFileViewerViewModel viewModel)
        {
            viewModel.DxfFileHelper.OnMouseLeftButtonUp(sender,e);
        }
    }

    private void DxfFileViewerOnMouseMove(object sender, MouseEventArgs e)
    {
        if (DataContext is DxfFileViewerViewModel viewModel)
        {
            viewModel.DxfFileHelper.OnMouseMove(sender,e);
        }
    }
    #endregion
}
