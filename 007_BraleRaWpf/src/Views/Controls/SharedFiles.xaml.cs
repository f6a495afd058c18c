/*
 * Code-behind that resolves SharedFilesViewModel from the container and loads its data when the
 * control is loaded. In design mode it skips both, so the designer never reaches the container.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http;
using System.Net.Http.Json;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Prism.Ioc;
using Serilog;
using BraleRa.Wpf.Model;
using BraleRa.Wpf.Services;
using BraleRa.Wpf.ViewModels;

namespace BraleRa.Wpf.Views.Controls;
public partial class SharedFiles : UserControl
{
    #region Constructors

    public SharedFiles()
    {
        InitializeComponent();
        if (DesignerProperties.GetIsInDesignMode(this))
        {
            // Don't resolve
            return;
        }

        DataContext = ContainerLocator.Container.Resolve<SharedFilesViewModel>();
        // Loaded can fire more than once, for example when the control is re-added to the visual
        // tree, and each time it calls GetDataAsync again.
        Loaded += ControlLoaded;
    }

    #endregion

    #region Methods

    private async void ControlLoaded(object sender, RoutedEventArgs e)
    {
        if (DataContext is SharedFilesViewModel viewModel)
        {
            await viewModel.GetDataAsync();
        }
    }

    #endregion
}
