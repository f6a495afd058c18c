/*
 * Code-behind that resolves JobStatusViewModel from the container and asks it to load its data
 * when the control is loaded. In design mode it does neither.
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

public partial class JobStatus
{
    #region Constructors

    public JobStatus()
    {
        InitializeComponent();
        if (DesignerProperties.GetIsInDesignMode(this))
            {
                // Return early so we don't try to use ContainerLocator
                return; 
            }
 
     
            DataContext = ContainerLocator.Container.Resolve<JobStatusViewModel>();
        
        // Loaded can fire again when the control is re-added to the visual tree, and each time it
        // fires the data is fetched again.
        Loaded += ControlLoaded;
    }

    #endregion

    #region Methods

    /// <summary>
    /// The handler is async void because it handles an event; the UI stays responsive while
    /// GetDataAsync runs.
    /// </summary>
    private async void ControlLoaded(object sender, RoutedEventArgs e)
    {
        if (DataContext is JobStatusViewModel viewModel)
        {
            await viewModel.GetDataAsync();
        }
    }

    #endregion
}
