/*
 * Code-behind that only builds the XAML content. It sets no DataContext, so bindings use whatever
 * data context the control inherits or is given.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http;
using System.Net.Http.Json;
using System.Windows;
using System.Windows.Controls;
using Serilog;
using BraleRa.Wpf.Model;
using BraleRa.Wpf.Services;
using BraleRa.Wpf.ViewModels;

namespace BraleRa.Wpf.Views.Controls;

public partial class PurchaseOrder : UserControl
{
    public PurchaseOrder()
    {
        InitializeComponent();
        if (DesignerProperties.GetIsInDesignMode(this))
        {
            // Don't resolve
            return;
        }
    }
}
