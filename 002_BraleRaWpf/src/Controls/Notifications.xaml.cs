/*
 * Code-behind for the notifications control; it only loads the XAML, and the markup defines the
 * control's behaviour.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using BraleRa.Wpf.Services;

namespace BraleRa.Wpf.Controls;

/// <summary>
///     Interaction logic for Notifications.xaml
/// </summary>
public partial class Notifications
{
    public Notifications() { InitializeComponent(); }
}
