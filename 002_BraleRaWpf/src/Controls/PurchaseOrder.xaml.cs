/*
 * Code-behind that only loads the XAML for the purchase order view.
 */
using System.Windows.Controls;
using Serilog;

namespace BraleRa.Wpf.Controls;

/// <summary>
///     Interaction logic for PurchaseOrder.xaml
/// </summary>
public partial class PurchaseOrder
{
    public PurchaseOrder() { InitializeComponent(); }
}
